/*
 * Wraps spreadsheet documents, sheets, columns, rows, cells and fonts behind the connector's
 * Excel-style interfaces, reaching each underlying object only through late-bound
 * Application.Invoke calls such as getSheets, getCellByPosition and loadComponentFromUrl.
 * WorkBooks loads documents, keeps every loaded one in a list and sets its window visibility.
 * WorkBook wraps one document and its sheets collection. WorkSheet hands out Columns, Rows and
 * Range wrappers bound to its sheet object, and those hand out single Column and Row wrappers.
 * Callers pass one-based numbers as in Excel, while the underlying calls take zero-based
 * positions, so constructors subtract one and stored positions are zero-based. Several members
 * only call Application.NotImplement, and some of them return wrappers around null.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Lanrinix.Common.ExcelConnector.OO
{
 /// <summary>
 /// Private class implement IWorkSheet interface.
 /// </summary>
 internal class WorkSheet:Interfaces.IWorkSheet 
 {
  /// <summary>
  /// _WS is the sheet object itself. _WSs is the sheets collection that holds it, which Copy, Next
  /// and Delete call into.
  /// </summary>
  private object _WS;
  private object _WSs;
  private WorkSheets _Parent;

  private WorkSheet(object Obj)
  {
   this._WS= Obj;
  }

  /// <summary>
  /// Both _Parent and _WSs come from WSs, so WSs must not be null: reading _Parent.Object would
  /// throw.
  /// </summary>
  public WorkSheet(object Obj,WorkSheets WSs) : this(Obj)
  {
   this._Parent = WSs;
   this._WSs =_Parent.Object;
  }

  public object Object
  {
   get
   {
    return this._WS;
   }
  }

  public WorkSheets Parent
  {
   get
   {
    return this._Parent;
   }
  }

  public Interfaces.IColumns Columns
  {
   get
   {
    // The sheet is passed twice: once as the object whose getColumns gives the collection, and
    // once as the sheet used for cell lookups by position.
    return new Columns(_WS,_WS,this);
   }
  }

  
  public Interfaces.IRows Rows
  {
   get
   {
    return new Rows(_WS,_WS,this);
   }
  }

  public Interfaces.IRange Cells
  {
   get
   {
    // Cells and Range both wrap the whole sheet in the same way.
    return new Range(_WS,this);
   }
  }

  public Interfaces.IRange Range
  {
   get
   {
    return new Range(_WS,this);
   }
  }

  /// <summary>
  /// Copies this sheet by name to the end of the collection under the name Name_count. For example,
  /// sheet "Data" in a book of 3 sheets becomes copyByName("Data", "Data_3", 3), and getByIndex(3)
  /// then fetches that new last sheet.
  /// </summary>
  public void Copy(object param,Interfaces.IWorkSheet WS)
  {
   string Name=(string)Application.Invoke(_WS,"Name",BindingFlags.GetProperty,null);
   
   int newIndex=(int) Application.Invoke(_WSs,"Count",BindingFlags.GetProperty,null);

   Application.Invoke(_WSs,"copyByName",BindingFlags.InvokeMethod,
    new object[]{Name,Name +"_"+newIndex.ToString(),newIndex});

   object obj = Application.Invoke(_WSs,"getByIndex",BindingFlags.InvokeMethod,
    new object[]{newIndex});

   WS = new WorkSheet(obj,  Parent);
   return;
  }

  public Interfaces.IWorkSheet Next
  {
   get
   {
    // Index is one-based, so it is the zero-based position of the next sheet, which exists only
    // while Index is less than the count.
    if(this.Index<(int)Application.Invoke(_WSs,"getCount",BindingFlags.InvokeMethod,null))
    {
     return new WorkSheet(Application.Invoke(_WSs, "getByIndex", BindingFlags.InvokeMethod,
					  new object[]{this.Index}), _Parent);
    }
    return null;
   }
  }

  public int Index
  {
   get
   {
    // The Sheet field of the range address is a zero-based sheet position. The cast on the next
    // line needs it to come back boxed as a short, or it throws InvalidCastException.
    object range = Application.Invoke(_WS, "getRangeAddress",BindingFlags.InvokeMethod,null);

    short index = (short)Application.Invoke(range,"Sheet",BindingFlags.GetProperty,null);

    // Counted from 1, as the WorkSheets indexer counts.
    return Convert.ToInt32(index)+1;
   }
  }

  public string Name
  {
   get
   {
    return (string)Application.Invoke(_WS,"Name",BindingFlags.GetProperty,null);
   }
   set
   {
    Application.Invoke(_WS, "Name", BindingFlags.SetProperty, new object[]{value});			
   }
  }

  public Interfaces.IPageSetup PageSetup
  {
   get
   {
    // Reports the member through Application.NotImplement, then returns a wrapper that holds null
    // instead of a page setup object. HPagebreaks, Outline and Hyperlinks below follow the same
    // pattern.
    Application.NotImplement("PageSetup");
    return new PageSetup(null);
   }
  }

  public Interfaces.IHPagebreaks HPagebreaks
  {
   get
   {
    Application.NotImplement("HPagebreaks");    
    return new HPagebreaks(null);
   }
  }

  /// <summary>
  /// Removes the sheet by its current name. This wrapper still holds the removed sheet object
  /// afterwards.
  /// </summary>
  public void Delete()
  {
   Application.Invoke(_WSs, "removeByName", BindingFlags.InvokeMethod,new object[]{Name});
  }

  public Interfaces.IOutline Outline
  {
   get
   {
    Application.NotImplement("Outline");
    return new Outline(null);
   }
  }

  public Interfaces.IHyperlinks  Hyperlinks
  {
   get
   {
    Application.NotImplement("Hyperlinks");
    return new Hyperlinks(null);
   }
  }


  public void Protect()
  {
   Application.NotImplement("Protect");
  }

  
  public void Protect(string Password)
  {
   Application.NotImplement("Protect");
  }

  
  public void Select()
  {
   Application.NotImplement("Select");
  }

  public void Activate()
  {
   Application.NotImplement("Activate");
  }

 }


 /// <summary>
 /// Private class implements IWorkBooks interface.
 /// </summary>
 internal class WorkBooks:Interfaces.IWorkBooks
 {
  /// <summary>
  /// _WBs is the loader object that loadComponentFromUrl is called on.
  /// </summary>
  private object _WBs;
  Application _Parent;
  private object _WB;
  /// <summary>
  /// Holds every document loaded through AddFunc, in load order. The indexer reads from this list
  /// and SetVisible walks it. Nothing in this class removes entries.
  /// </summary>
  private IList _WBsList = new ArrayList();

  #region Private members

  private WorkBooks(object Obj)
  {
   this._WBs = Obj;
  }

  #endregion

  #region Public members

  public WorkBooks(object Obj,Application App) : this(Obj)
  {
   this._Parent=App;
  }

  #endregion
  /// <summary>
  /// Applies the application's current Visible value to the window of every loaded document. With
  /// an empty list it does nothing.
  /// </summary>
  public void SetVisible()
  {
   if(_WBsList.Count > 0)
   {
    for(int i=0; i<_WBsList.Count;i++)
    {
     SetVisible(_WBsList[i]);
    }
   }
  }
  /// <summary>
  /// Gets Parent. For this moment parent = Application object.
  /// </summary>
  public Interfaces.IApplication Parent
  {
   get
   {
    return this._Parent;
   }
  }

  #region Private methods

  /// <summary>
  /// Walks from the document to its current controller, then its frame, then that frame's container
  /// window, and shows or hides the window according to _Parent.Visible.
  /// </summary>
  private void SetVisible(Object Doc)
  {
   Object ctrl = Application.Invoke(Doc, "getCurrentController", BindingFlags.InvokeMethod,null);
   Object frame = Application.Invoke(ctrl, "getFrame", BindingFlags.InvokeMethod, null);
   Object win   = Application.Invoke(frame, "getContainerWindow", BindingFlags.InvokeMethod, null);
   Application.Invoke(win,"setVisible",BindingFlags.InvokeMethod,new Object[]{_Parent.Visible});
  }

  /// <summary>
  /// arg follows loadComponentFromUrl's order: URL, target frame name, search flags, and load
  /// properties. The loaded document is recorded in the list and its visibility is set before it is
  /// wrapped, so a new book is shown only while the application is visible.
  /// </summary>
  private Interfaces.IWorkBook AddFunc(object WBs,
			 object[] arg)
  {
   //1. call add method on IWorkBooks object
   object result = Application.Invoke(_WBs, "loadComponentFromUrl",
    BindingFlags.InvokeMethod,
    arg);
				

   //2. Create private object WorkBook 
   _WBsList.Add(result);
   SetVisible(result);
   return new WorkBook(result,  _Parent);
  }

  #endregion

  #region Interfaces.IWorkBooks members

  public Interfaces.IWorkBook Add()
  {
   // The factory URL opens a new, empty spreadsheet in a new frame ("_blank"), with search flags 0
   // and no load properties.
   return this.AddFunc(_WBs, new object[]{"private:factory/scalc", "_blank", 0, new object[0]});
  }

  public Interfaces.IWorkBook Add(string Template)
  {						
   return AddFunc(_WBs, new object[]{Strings.PathConverter(Template), "_blank", 0, new object[]{Application.AddPropertyValues("AsTemplate",true)}});
  }		

  /// <summary>
  /// Gets WB by index.
  /// </summary>
  /// <remarks>
  /// In OO works like ActiveWorkBook
  /// </remarks>
  /// <param name="Index">Than less Index than greater Stores in it</param>
  /// <returns>WorkBook object</returns>
  public Interfaces.IWorkBook this[int Index]
  {
   get
   {
    // Index is one-based over the load list. With two loaded books, Index 2 returns _WBsList[1].
    // Index 3 fails 2<2 and returns null, and so do 0 and negative values.
    if(Index-1<_WBsList.Count && Index>0)
    { 
     return new WorkBook(_WBsList[Index-1],Parent);
    }
    else
    {
     return null;
    }
   }
  }

  #endregion
 }

 /// <summary>
 /// Private class implements IColumns interface.
 /// </summary>
 internal class Columns : Interfaces.IColumns
 {
  /// <summary>
  /// _Parent is the object the column collection is read from, and _Columns is that collection. _WS
  /// is the sheet used for position lookups, and only the three-argument constructor sets it.
  /// </summary>
  private object _WS;
  private object _Columns;
  private object _Parent;
  private WorkSheet _ParentWS;

  #region Public members

  /// <summary>
  /// getColumns is called at construction, so Obj must support it.
  /// </summary>
  public Columns(object Obj)
  {
   _Parent = Obj;
   _Columns = Application.Invoke(_Parent,"getColumns",BindingFlags.InvokeMethod,null);
  }

  public Columns(object Obj, object WS, WorkSheet ParentWS) : this(Obj)
  {
   _WS = WS;
   _ParentWS = ParentWS;
  }

  public WorkSheet ParentWS
  {
   get
   {
    return _ParentWS;
   }
  }
  #endregion

  #region IColumns members

  /// <summary>
  /// Index is one-based. Index 3 reads the cell at column 2, row 0 (getCellByPosition takes the
  /// column first), which is C1. It then takes that cell's only column and wraps it together with
  /// the whole collection, so Insert can act on the collection.
  /// </summary>
  public Interfaces.IColumn this[int Index]
  {
   get
   {
    object topCell = Application.Invoke(_WS, "getCellByPosition",BindingFlags.InvokeMethod,
							 new object[]{Index-1,0});
						
    object column = Application.Invoke(topCell, "getColumns", BindingFlags.InvokeMethod, null);
    return new Column(Application.Invoke(column, "getByIndex", BindingFlags.InvokeMethod,
								  new object[]{0}), Index, _Columns,this);
   }
  }

  /// <summary>
  /// Get column by its name
  /// </summary>
  /// <param name="Name">Name of column</param>
  /// <returns>column</returns>
  public Interfaces.IColumn this[string Name]
  {
   get
   {
    object cols = Application.Invoke(_WS,"getColumns",BindingFlags.InvokeMethod,null);
    object col = Application.Invoke(cols,"getByName",BindingFlags.InvokeMethod,new object[]{Name});
    // The one-based index comes from the column's zero-based start, as the number indexer keeps it.
    object addr = Application.Invoke(col,"getRangeAddress",BindingFlags.InvokeMethod,null);
    // For the name "C", StartColumn is 2, so 3 is passed, and Column stores 2 again.
    return new Column(col,(int)Application.Invoke(addr,"StartColumn",BindingFlags.GetProperty,null)+1,cols,this);
   }
  }

  public void AutoFit()
  {
   // Sets optimal width on the whole collection in one call, not column by column.
   Application.Invoke(_Columns,"optimalWidth",BindingFlags.SetProperty,new object[]{true});
  }

  /// <summary>
  /// Groups the columns covered by _Parent's range address, using orientation COLUMNS, through the
  /// sheet's group method.
  /// </summary>
  public void Group()
  {
   object[] Range = new object[2];
   Range[0] = Application.Invoke(_Parent, "getRangeAddress", BindingFlags.InvokeMethod, null);
   Range[1] = Application.GetEnumValue("com.sun.star.table.TableOrientation","COLUMNS");
   Application.Invoke(_WS, "group", BindingFlags.InvokeMethod, Range);							
  }								

  /// <summary>
  /// Count of the columns
  /// </summary>
  public int Count
  {
   get
   {
    return (int)Application.Invoke(_Columns, "getCount", BindingFlags.InvokeMethod, null);
   }
  }

  #endregion

 }

 /// <summary>
 /// This is help class intended for implement objects with Index property.
 /// </summary>
 internal class HasIndex
 {
  /// <summary>
  /// Column and Row store a zero-based position here, although their constructors take one-based
  /// numbers.
  /// </summary>
  private int _Index;

  public int Index 
  {
   get 
   {
    return _Index; 
   }
   set 
   {
    _Index = value; 
   }
  }

  public HasIndex()
  {
  }

  public HasIndex(int Index)
  {
   this._Index = Index;
  }
 }

 /// <summary>
 /// Private class implements IColumn interface.
 /// </summary>
 internal partial class Column : HasIndex,Interfaces.IColumn
 {
  /// <summary>
  /// _Column is the single column object. _Columns is the collection that Insert calls, and only
  /// the four-argument constructor sets it.
  /// </summary>
  object _Column;
  object _Columns;
  Columns _Parent;

  #region Public members

  public Column(object Obj, Columns Parent) : base()
  {
   this._Column = Obj;
   this._Parent = Parent;
  }

  /// <summary>
  /// Turns the one-based number into a zero-based position: column 1 becomes 0.
  /// </summary>
  public Column(object Obj, int _Index, Columns Parent) : this(Obj,Parent)
  {
   this.Index = _Index-1;
  }

  public Column(object Obj,int Index, object Columns, Columns Parent) : this(Obj,Index,Parent)
  {
   this._Columns = Columns;
  }

  public Columns Parent
  {
   get
   {
    return _Parent;
   }
  }

  #endregion

  #region IColumn members

  public void AutoFit()
  {
   Application.Invoke(_Column,"optimalWidth",BindingFlags.SetProperty,new object[]{true});
  }

  public void Insert()
  {
   // Inserts one column at this column's zero-based position, so this column and the ones after it
   // move one place right.
   Application.Invoke(_Columns,"insertByIndex",BindingFlags.InvokeMethod,new object[]{Index,1});
  }

  public double ColumnWidth
  {
   get
   {
    // The stored width is an integer, divided here by 1000 and by Consts.CoefCol. The setter
    // multiplies by the same factors and truncates to int, so a value written and read back can
    // lose its fraction.
    return Convert.ToDouble(Application.Invoke(_Column,"width", BindingFlags.GetProperty,null))/1000/Consts.CoefCol;
   }
   set
   {
    Application.Invoke(_Column,"width",BindingFlags.SetProperty,new object[]{(int)(value*1000*Consts.CoefCol)});
   }
  }

  /// <summary>
  /// Copies this column from row 0 down to the sheet's last row (cnt-1) to the top cell of the
  /// target column. With this column at 0 (A) and the target at 2 (C), range (0,0,0,cnt-1) is
  /// copied to C1. The target must be a Column, or the cast throws, and Parent.ParentWS must be
  /// set.
  /// </summary>
  public void Copy(Interfaces.IColumn Column)
  {
   object ws = Parent.ParentWS.Object;
   object rows = Application.Invoke(ws, "getRows",BindingFlags.InvokeMethod,
				null);
   int cnt = (int)Application.Invoke(rows, "Count", BindingFlags.GetProperty, null);
   object range =Application.Invoke(ws, "getCellRangeByPosition",BindingFlags.InvokeMethod,
    new object[]{Index,0,Index,cnt-1});
   object rngAddr = Application.Invoke(range,"getRangeAddress",BindingFlags.InvokeMethod,null);
   object targetCell = Application.Invoke(ws, "getCellByPosition",BindingFlags.InvokeMethod,
					 new object[]{((Column)Column).Index,0});
   object targetAddress =Application.Invoke(targetCell, "getCellAddress",
				  BindingFlags.InvokeMethod, null);
   Application.Invoke(ws,"copyRange",BindingFlags.InvokeMethod,
    new object[]{targetAddress, rngAddr});
  }
  #endregion
 }

 /// <summary>
 /// Private class implements ICell interface
 /// </summary>
 internal class Cell
 {
  /// <summary>
  /// _Row and _Col hold zero-based positions.
  /// </summary>
  private int _Col;
  private int _Row;
  private object _Cell;
  private object _WS;

  #region Private members

  private Cell(object Obj)
  {
   this._WS = Obj;
  }

  #endregion

  #region Public members

  /// <summary>
  /// Takes one-based row and column numbers. Row 2, column 3 becomes position (2,1) in
  /// getCellByPosition's column-first order, which is C2.
  /// </summary>
  public Cell(object Obj, int row, int col)
  {
   this._WS=Obj;
   this._Row=row-1;
   this._Col=col-1;

   this._Cell=Application.Invoke(_WS,"getCellByPosition",BindingFlags.InvokeMethod,new object[]{_Col,_Row});
  }

  public object Object
  {
   get
   {
    return this._Cell;
   }
  }

  public int Row
  {
   get
   {
    return this._Row;
   }
   set
   {
    this._Row = value;
   }
  }

  public int Col
  {
   get
   {
    return this._Col;
   }
   set
   {
    this._Col = value;
   }
  }

  /// <summary>
  /// Passes the zero-based position to ConvertR1C1, which adds one back before it resolves relative
  /// offsets. If setFormula throws, the formula is retried with commas replaced by semicolons. If
  /// that throws too, the formula is retried with the converted text's semicolons replaced by dots.
  /// An exception from the third attempt reaches the caller.
  /// </summary>
  public string FormulaR1C1
  {
   set
   {
    string sVal = Strings.ConvertR1C1(value,this._Row,this._Col);
    try
    {
     Application.Invoke(_Cell,"setFormula",BindingFlags.InvokeMethod,new object[]{sVal});
    }
    catch(Exception)
    {
     try
     {
      Application.Invoke(_Cell,"setFormula",BindingFlags.InvokeMethod,new object[]{Strings.Replace(sVal,',',';')});
     }
     catch(Exception)
     {
      Application.Invoke(_Cell,"setFormula",BindingFlags.InvokeMethod,new object[]{Strings.Replace(sVal,';','.')});
     }
    }
   }
  }


  #endregion
 }

 /// <summary>
 /// Private class implements IRow interface.
 /// </summary>
 internal class Row : HasIndex, Interfaces.IRow
 {
  /// <summary>
  /// Index is the zero-based first row of the span, and _Index2 is its zero-based last row. _Rows
  /// is the collection that Insert and Delete call.
  /// </summary>
  private object _Row;
  private int _Index2;
  private object _Rows;
  private Rows _Parent;

  #region Public members


  public Row(object Obj,Rows Parent) : base()
  {
   this._Row = Obj;
   this._Parent = Parent;
  }

  private Row(object Obj,int _Index, Rows Parent) : 
   this(Obj,Parent)
  {
   this.Index = _Index-1;
  }


  /// <summary>
  /// A single row: _Index2 equals Index, so the span is one row.
  /// </summary>
  public Row(object Obj,int Index,object Rows, Rows Parent) : this(Obj,Index,Parent)
  {
   this._Rows = Rows;
   this._Index2 =Index-1;
  }

  /// <summary>
  /// A span of rows. Index 3 and Index2 5 become 2 and 4, which covers three rows.
  /// </summary>
  public Row(object Obj,int Index,int Index2, object Rows, Rows Parent) : this(Obj,Index,Parent)
  {
   this._Rows = Rows;
   this._Index2 = Index2-1;
  }

  /// <summary>
  ///  Gets Parent - Rows object
  /// </summary>
  public Rows Parent
  {
   get
   {
    return this._Parent;
   }
  }

  #endregion

  #region IRow implement members

  public void AutoFit()
  {
   Application.Invoke(_Row ,"optimalHeight" ,BindingFlags.SetProperty,new object[]{true});
  }

  public void Insert()
  {
   // Inserts as many rows as the range holds, from Index to _Index2.
   Application.Invoke(_Rows,"insertByIndex",BindingFlags.InvokeMethod,new object[]{Index,this._Index2-this.Index+1});
  }

  public double RowHeight
  {
   get
   {
    // Height uses the same scaling as column width, with Consts.CoefRow, and the setter truncates
    // to int in the same way.
    return Convert.ToDouble(Application.Invoke(_Row,"height", BindingFlags.GetProperty,null))/1000/Consts.CoefRow;
   }
   set
   {
    Application.Invoke(_Row, "height", BindingFlags.SetProperty, new object[]{(int)(value*1000*Consts.CoefRow)});
   }
  }

  /// <summary>
  /// Copies columns 0 to cnt-1 of rows Index through _Index2 to column 0 of the target row's
  /// position. The target must be a Row.
  /// </summary>
  private void Copy(Interfaces.IRow Row)
  {
   object ws = Parent.ParentWS.Object;
   object cols= Application.Invoke(ws, "getColumns",BindingFlags.InvokeMethod,
				null);
   int cnt = (int)Application.Invoke(cols, "Count", BindingFlags.GetProperty, null);
   object range =Application.Invoke(ws, "getCellRangeByPosition",BindingFlags.InvokeMethod,
    new object[]{0,Index,cnt-1,this._Index2});
   object rngAddr = Application.Invoke(range,"getRangeAddress",BindingFlags.InvokeMethod,null);
   object targetCell = Application.Invoke(ws, "getCellByPosition",BindingFlags.InvokeMethod,
					 new object[]{0,((Row)Row).Index});
   object targetAddress =Application.Invoke(targetCell, "getCellAddress",
				  BindingFlags.InvokeMethod, null);
   Application.Invoke(ws,"copyRange",BindingFlags.InvokeMethod,
    new object[]{targetAddress, rngAddr});
  }

  /// <summary>
  /// Anything that is not a Row is ignored without an error.
  /// </summary>
  public void Copy(object destination)
  {
   if(destination is Row)
   {
    this.Copy(destination as Row);
   }
  }

  /// <summary>
  /// Removes one row at Index for each row in the span. The rows below move up after each removal,
  /// so a span of rows 2 to 4 is removed by three removals at position 2.
  /// </summary>
  public void Delete()
  {
   for(int i=0; i<this._Index2-this.Index+1;i++)
   {
    Application.Invoke(this._Rows, "removeByIndex", BindingFlags.InvokeMethod, new object[]{Index,1});				
   }
  }

  public void ClearContents()
  {
   Application.NotImplement("ClearContents");
  }

  public string NumberFormat
  {
   set
   {
    // Turns the positions back into one-based numbers for the sheet's Rows indexer, so rows 2 to 4
    // become Rows[3] and Rows[5]. It then sets the number format on the sheet range built from the
    // first to the last row.
    this._Parent.ParentWS.Range[this._Parent.ParentWS.Rows[Index+1],this._Parent.ParentWS.Rows[this._Index2+1]].NumberFormat=value;
   }
  }

  public int HorizontalAlignment
  {
   set
   {
    Application.NotImplement("HorizontalAlignment");
   }
  }

  public Interfaces.IFont Font
  {
   get
   {
    Application.NotImplement("Font");
    return new Font(null);
   }
  }

  public Interfaces.IInterior Interior
  {
   get
   {
    Application.NotImplement("Interior");
    return new Interior(null);
   }
  }

  #endregion

 }

 /// <summary>
 /// Private class implements IFont interface.
 /// </summary>
 internal class Font : Interfaces.IFont
 {
  /// <summary>
  /// _Font is the object whose char properties are read and written. When it is null, each member
  /// reports through NotImplement and returns a default value: -1, false or an empty string.
  /// </summary>
  private object _Font;
  private object _Parent;
  public Font(object Obj)
  {
   this._Font = Obj;
  }

  public double Size
  {
   get
   {
    if(_Font!=null)
    {
     return Convert.ToDouble(Application.Invoke(_Font,"charHeight",BindingFlags.GetProperty,null));    			
    }
    else
    {
     Application.NotImplement("Size");
     return -1;
    }
   }
   set
   {
    if(_Font!=null)
    {
     Application.Invoke(_Font,"charHeight",BindingFlags.SetProperty,new object[]{value});
    }
    else
    {
     Application.NotImplement("Size");
    }

   }
  }

  public bool Bold
  {
   get
   {
    if(_Font!=null)
    {
     int weight = Convert.ToInt32(Application.Invoke(_Font,"charWeight",BindingFlags.GetProperty,null));
     // Only a weight of exactly 150, the value the setter writes for true, reads as bold. Any
     // other weight reads false.
     if(weight==150)
     {
      return true;
     }
     else
     {
      return false;
     }
    }
    else
    {
     Application.NotImplement("Bold");
     return false;
    }
   }
   set
   {
    if(_Font!=null)
    {
     int weight=0;
     if(value==true)
     {
      weight = 150;
     }
     else
     {
      weight = 100;
     }
     Application.Invoke(_Font,"charWeight",BindingFlags.SetProperty,new object[]{weight});
    }
    else
    {
     Application.NotImplement("Bold");
    }
   }
  }

  public bool Italic
  {
   get
   {
    if(_Font!=null)
    {
     // The (int) cast needs the posture to come back boxed as an int. The value is compared with
     // the ITALIC value that the setter writes.
     int posture = (int)Application.Invoke(_Font,"charPosture",BindingFlags.GetProperty,null);
     if(posture==(int)Application.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC")) //do italic
     {
      return true;
     }
     else
     {
      return false;
     }
    }
    else
    {
     Application.NotImplement("Italic");
     return false;
    }
   }
   set
   {
    if(_Font!=null)
    {
     int posture=0;
     if(value==true) //do italic
     {
      posture = (int)Application.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC");
     }
     else
     {
      posture = (int)Application.GetEnumValue("com.sun.star.awt.FontSlant", "NONE");
     }
     
     Application.Invoke(_Font, "charPosture", BindingFlags.SetProperty, new object[]{posture});
    }
    else
    {
     Application.NotImplement("Italic");
    }
   }
  }

  public bool Underline
  {
   get
   {
    if(_Font!=null)
    {
     int underline = Convert.ToInt32(Application.Invoke(_Font,"charUnderline",BindingFlags.GetProperty,null));
     // Only 1, the value the setter writes for true, reads as underlined.
     if(underline==1)
     {
      return true;
     }
     else
     {
      return false;
     }
    }
    else
    {
     Application.NotImplement("Underline");
     return false;
    }
   }
   set
   {
    if(_Font!=null)
    {
     int underline=0;
     if(value==true)
     {
      underline = 1;
     }
     else
     {
      underline = 0;
     }

     Application.Invoke(_Font,"charUnderline",BindingFlags.SetProperty,new object[]{underline});     
    }
    else
    {
     Application.NotImplement("Underline");
    }
   }
  }

  public string Name
  {
   get
   {
    if(_Font!=null)
    {
     return (string)Application.Invoke(_Font,"charFontName",BindingFlags.GetProperty,null);
    }
    else
    {
     Application.NotImplement("Name");
     return string.Empty;
    }
   }
   set
   {
    if(_Font!=null)
    {
     Application.Invoke(_Font,"charFontName",BindingFlags.SetProperty,new object[]{value});
    }
    else
    {
     Application.NotImplement("Name");
    }
   }
  }

  public bool Superscript
  {
   get
   {
    // Superscript and Subscript always report through NotImplement, and their getters return
    // false.
    Application.NotImplement("Superscript");
    return false;
   }
   set
   {
    Application.NotImplement("Superscript");
   }
  }

  public bool Subscript
  {
   get
   {
    Application.NotImplement("Subscript");
    return false;
   }
   set
   {
    Application.NotImplement("Subscript");
   }
  }

 }

 /// <summary>
 /// Private class implements IWorkBook interface.
 /// </summary>
 internal class WorkBook:Interfaces.IWorkBook
 {
  private object _WB;
  private WorkSheets _WSs;
  private Interfaces.IApplication _Parent;

  public WorkBook(object Obj, Interfaces.IApplication Parent)
  {
   _WB = Obj;
   // The sheets collection is wrapped once, at construction, so WorkSheets and Sheets always
   // return the same wrapper.
   _WSs = new WorkSheets(Application.Invoke(_WB, "getSheets", BindingFlags.InvokeMethod, null),this);
   _Parent = Parent;
  }

  #region Interfaces.IWorkBook members

  public object Object
  {
   get
   {
    return this._WB;
   }
  }

  public Interfaces.IWorkSheets WorkSheets
  {
   get
   {
    return _WSs;
   }
  }

  public Interfaces.IWorkSheets Sheets
  {
   get
   {
    return _WSs;
   }
  }

  public bool Saved
  {
   set
   {
    Application.NotImplement("Saved");
   }
  }

  /// <summary>
  /// Gets parent. For this moment parent is Application object.
  /// </summary>
  public Interfaces.IApplication Parent
  {
   get
   {
    return _Parent;
   }
  }

  /// <summary>
  /// Gets active sheet.
  /// </summary>
  public Interfaces.IWorkSheet ActiveSheet
  {
   get
   {
    // Always returns whichever sheet is first in the collection, through the one-based indexer.
    return this.WorkSheets[1];
   }
  }
  #endregion
 }
}
