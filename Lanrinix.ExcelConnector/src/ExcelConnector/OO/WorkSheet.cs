using System;

namespace Lanrinix.ExcelConnector.OO
{
	using Interfaces;
	using Utils;
	using System.Reflection;
	using System.IO;
	
	/// <summary>
	/// Вообще тут реализуется Interfaces.IWorkSheet и поэтому реализация методов
	/// соответствует классу Interfaces.IWorkSheet.
	/// </summary>
	internal class WorkSheet : AbstractObjectClass, IWorkSheet
	{
		/// <summary>
		/// Holds the sheets collection of the parent, so Copy, Next and Delete act on the container
		/// rather than on this sheet.
		/// </summary>
		private object workSheets = null;
		WorkSheets parent = null;
		
		/// Приватный конструктор
		private WorkSheet(object obj) : base(obj)
		{
				}
		/// конструктор, подходящий к делегату
		public WorkSheet(object obj, WorkSheets workSheets) : this(obj)
		{
			// The parent must be set before its Object is read on the next line; a null parent
			// throws here.
			parent = workSheets;
			this.workSheets = parent.Object;
		}

		public WorkSheets Parent
		{
			get
			{
				return parent;
			}
		}
		public IColumns Columns
		{
			get
			{
				// The same sheet object is passed both as the column source and as the container
				// of columns.
				return new Columns(Object, Object, this);
			}
		}
		public IRows Rows
		{
			get
			{
				return new Rows(Object, Object, this);
			}
		}
		public IRange Cells
		{
			get
			{
				return new Range(Object, this);
			}
		}
		public IRange Range
		{
			get
			{
				return new Range(Object, this);
			}
		}
		public void Copy(object before, IWorkSheet workSheet)
		{
			// The copy is named after the source plus the current sheet count, e.g. "Sheet1" with
			// 3 sheets gives "Sheet1_3", and is placed at position count, which is the end of the
			// collection.
			string name = (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty, null);
			int count = (int)DynamicLink.Invoke(workSheets, "Count", BindingFlags.GetProperty, null);
			DynamicLink.Invoke(workSheets, "copyByName", BindingFlags.InvokeMethod, name, name + "_" + count.ToString(), count);
			// This assigns only the local parameter, so the caller never receives the new sheet;
			// the before argument is not used.
			workSheet = new WorkSheet(DynamicLink.Invoke(workSheets, "getByIndex", BindingFlags.InvokeMethod, count), Parent);
		}
		public IWorkSheet Next
		{
			get
			{
				// Index is one-based, so it is the zero-based position of the next sheet; after the
				// last sheet there is none.
				if(Index < (int)DynamicLink.Invoke(workSheets, "getCount", BindingFlags.InvokeMethod, null))
					return new WorkSheet(DynamicLink.Invoke(workSheets, "getByIndex", BindingFlags.InvokeMethod, Index), parent);
				return null;
			}
		}
		public int Index
		{
			get
			{
				// The sheet position is read from the Sheet field of its range address, which is a
				// zero-based short; it is widened to int and counted from 1, as the WorkSheets
				// indexer counts.
				object rangeAddress = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod, null);
				short s = (short)DynamicLink.Invoke(rangeAddress, "Sheet", BindingFlags.GetProperty, null);
				return Convert.ToInt32(s) + 1;
			}
		}
		public string Name
		{
			get
			{
				return (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty, null);
			}
			set
			{
				DynamicLink.Invoke(Object, "Name", BindingFlags.SetProperty, value);
			}
		}
		public IPageSetup PageSetup
		{
			get
			{
				Application.NotImplement("PageSetup");
				return new PageSetup(null);
			}
		}
		public IHPagebreaks HPagebreaks
		{
			get
			{
				Application.NotImplement("HPagebreaks");
				return new HPagebreaks(null);
			}
		}
		public void Delete()
		{
			// Removal goes by the current name, so renaming a sheet first still deletes the right
			// one.
			DynamicLink.Invoke(workSheets, "removeByName", BindingFlags.InvokeMethod, Name);
		}
		public IOutline Outline
		{
			get
			{
				Application.NotImplement("Outline");
				return new Outline(null);
			}
		}
		public IHyperlinks Hyperlinks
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
		// возвращает строку хранящую адрес используемой области
		// в формате "A1:D9"
		private string GetUsedRange
		{
			get
			{
				// The cursor first collapses to the start of the used area, then extends to its
				// end, so the address covers the whole used block.
				object cursor = DynamicLink.InvokeMethod(Object, "createCursor");
				DynamicLink.InvokeMethod(cursor, "gotoStartOfUsedArea", false);
				DynamicLink.InvokeMethod(cursor, "gotoEndOfUsedArea", true);
				object addr = DynamicLink.InvokeMethod(cursor, "getRangeAddress");
				int startColumn = (int)DynamicLink.InvokeGetProperty(addr, "StartColumn");
				int startRow = (int)DynamicLink.InvokeGetProperty(addr, "StartRow");
				int endColumn = (int)DynamicLink.InvokeGetProperty(addr, "EndColumn");
				int endRow = (int)DynamicLink.InvokeGetProperty(addr, "EndRow");
				// The address fields are zero-based while MakeAddress takes one-based row and
				// column, hence the + 1 on each.
				return Strings.MakeAddress(startRow + 1, startColumn + 1) + ":" + Strings.MakeAddress(endRow + 1, endColumn + 1);
			}
		}
		// выделяет используемую область листа
		private bool SelectUsedRange()
		{
			string usedRange = GetUsedRange;
			// "A1:A1" is treated as an empty sheet, so a sheet using only cell A1 is also reported
			// as having nothing to select.
			if(usedRange != "A1:A1")
			{
				// The selection goes through the dispatcher of the workbook's frame, which is why
				// the grandparent object is used; the address names this sheet ("$Name.A1:B3").
				DynamicLink.DispatchHelper(parent.Parent.Object, ".uno:GoToCell", DynamicLink.AddPropertyValues("ToPoint", "$" + Name + "." + usedRange));
				return true;
			}
			else
				return false;
		}
		// Сохраняет используемую этим объектом область документа в Ворде
		public bool SaveToWord(object Doc)
		{
			if(SelectUsedRange())
			{
				// GetTempFileName creates an empty file; the HTML export is written to a second
				// file with ".htm" appended.
				string tempFileName = Path.GetTempFileName();
				string htmlFileName = tempFileName + ".htm";
				
				// SelectionOnly exports just the range selected by SelectUsedRange, so the
				// selection step must come first.
				DynamicLink.DispatchHelper(
					parent.Parent.Object,
					".uno:SaveAs",
					DynamicLink.AddPropertyValues("URL", DynamicLink.PathConverter(htmlFileName)),
					DynamicLink.AddPropertyValues("FilterName", "HTML (StarCalc)"),
					DynamicLink.AddPropertyValues("SelectionOnly", true)
				);
				
				DynamicLink.Invoke(Doc, "InsertFile", BindingFlags.InvokeMethod, htmlFileName);
				// Both temp files are deleted once the HTML is in Doc.
				File.Delete(htmlFileName);
				File.Delete(tempFileName);
				return true;
			}
			else
				return false;
		}
	}
}
