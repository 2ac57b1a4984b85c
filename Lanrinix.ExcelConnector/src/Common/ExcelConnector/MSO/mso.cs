using System;
using System.Runtime.InteropServices;
using System.Reflection;

/// <summary>
/// Implements some Microsoft Office 12.0 Object Library and Microsoft.Vbe.Interop Object Library members
/// placed here, to prevent ambiguities later. Now it's contain only MSO TextFrame, Outline, PageSetup 
/// and Borders. But may be extended later.
/// </summary>
namespace Lanrinix.Common.ExcelConnector.MSO
{
 /// <summary>
 /// This is help class, intended for classes with object of base class type property
 /// </summary>
 internal class HasObject
 {
  private object _Object;

  public object Object 
  {
   get 
   {
    return _Object; 
   }
   set 
   {
    _Object = value; 
   }
  }

  public HasObject()
  {
  }

  public HasObject(object Obj)
  {
   this._Object = Obj;
  }
 }

 /// <summary>
 /// Implements MSO TextFrame class.
 /// </summary>
 internal class TextFrame : AbstractObjectClass,Interfaces.ITextFrame
 {
  public TextFrame(object Obj) : base(Obj)
  {
  }

  /// <summary>
  /// Autosize property implementation.
  /// </summary>
  public bool AutoSize
  {
   set
   {
	// The property name is passed unchanged to the late-bound object.
	Application.Invoke(Object,"AutoSize",BindingFlags.SetProperty,new object[]{value});
   }
  }
 }

 /// <summary>
 /// Implements MSO PageSetup class.
 /// </summary>
 internal class PageSetup : AbstractObjectClass,Interfaces.IPageSetup
 {
  public PageSetup(object Obj) : base(Obj)
  {
  }

  /// <summary>
  /// LeftMargin property implementation.
  /// </summary>
  public double LeftMargin
  {
   get
   {
    return (double)Application.Invoke(Object,"LeftMargin",BindingFlags.GetProperty,null);
   }
   set
   {
    Application.Invoke(Object,"LeftMargin",BindingFlags.SetProperty,new object[]{value});
   }
  }

  /// <summary>
  /// PrintTitleRows property implementation.
  /// </summary>
  public string PrintTitleRows
  {
   set
   {
    Application.Invoke(Object,"PrintTitleRows",BindingFlags.SetProperty,new object[]{value});
   }
  }

  /// <summary>
  /// Orientation property implementation. Only Setter is implements. Value type 
  /// changed from MSO xlPageOrientation enumeration
  /// to OO com.sun.star.table.TableOrientation.
  /// </summary>
  public int Orientation
  {
   set
   {
    // The int is passed unchanged, so callers must supply the OO value, not the Excel one.
    Application.Invoke(Object, "Orientation", BindingFlags.SetProperty, new object[]{value});
   }
  }
 }

 /// <summary>
 /// MSO Outline class.
 /// </summary>
 internal class Outline : AbstractObjectClass,Interfaces.IOutline
 {
  public Outline(object Obj) : base(Obj)
  {
  }

  /// <summary>
  /// Automatic style property implementation.
  /// </summary>
  public bool AutomaticStyles
  {
   set
   {
    Application.Invoke(Object,"AutomaticStyles",BindingFlags.SetProperty,new object[]{value});
   }
  }
 }

 /// <summary>
 /// MSO Borders class.
 /// </summary>
 internal class Borders : AbstractObjectClass,Interfaces.IBorders
 {
  public Borders(object Obj) : base(Obj)
  {
  }

  /// <summary>
  /// Gets(Sets) Border by its index. In Excel it is enumeration. see XlBordersIndex
  /// </summary>
  public Interfaces.IBorders this[int index]
  {
   get
   {
    // The item gets its own wrapper, so this one keeps referring to the collection.
    return new Borders(Application.Invoke(Object, "Item", BindingFlags.GetProperty, new object[]{index}));
   }
  }

  /// <summary>
  /// Sets Line Style of border. Value type in OO version differ from original Excel.
  /// In MSO it it enumeration see XlLineStyle. In OO it is constant see
  /// com.sun.star.table.BorderLine -public const short 
  /// </summary>
  public int LineStyle
  {
   set
   {
    // The value is passed unchanged, so it must be the OO constant.
    Application.Invoke(Object,"LineStyle",BindingFlags.SetProperty,new object[]{value});
   }
  }

  /// <summary>
  /// Sets Border thick. In original Excel it is XlBorderWeight.xlThin
  /// or XlBorderWeight.xlThick. In OO the analog is
  /// com.sun.star.table.BorderLineStyle.THIN(LINE0) - Thin, 
  /// com.sun.star.table.BorderLineStyle.THICK(LINE2) - Thick, 
  /// </summary>
  public int Weight
  {
   set
   {
    Application.Invoke(Object,"Weight",BindingFlags.SetProperty,new object[]{value});
   }
  }

  public int ColorIndex
  {
   set
   {
    Application.Invoke(Object,"ColorIndex",BindingFlags.SetProperty,new object[]{value});
   }

  }
 }
}
