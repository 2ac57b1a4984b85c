using System;
using System.Collections.Generic;
using System.Reflection;
using Lanrinix.Utils;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
	/// <summary>
	/// Excel workbook wrapper. The sheet collection is fetched once in the constructor and reused
	/// by both WorkSheets and Sheets.
	/// </summary>
	class WorkBook : AbstractObjectClass, IWorkBook 
	{
		private WorkSheets workSheets;
		private IApplication parent;
        public WorkBook(object obj, IApplication parent)
			: base(obj)
		{
			workSheets = new WorkSheets(DynamicLink.Invoke(Object, "Worksheets", BindingFlags.GetProperty, null), this);
			this.parent = parent;
		}

		#region IWorkBook Members

		public IWorkSheets WorkSheets
		{
			get { return workSheets; }
		}

		public IWorkSheets Sheets
		{
			get { return workSheets; }
		}

		public bool Saved
		{
			set { DynamicLink.Invoke(Object, "Saved", BindingFlags.PutDispProperty, value); }
		}

		public IApplication Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Each read wraps whatever sheet is active at that moment, so don't cache the result
		/// across sheet changes.
		/// </summary>
		public IWorkSheet ActiveSheet
		{
			get { return new WorkSheet(DynamicLink.Invoke(Object, "ActiveSheet", BindingFlags.GetProperty,null),this); }
		}

		public INames Names
		{
			get { return new Names(DynamicLink.Invoke(Object, "Names", BindingFlags.GetProperty, null)); }
		}
		
		/// <summary>
		/// Adds a VBA module named TestModule built from Script, then runs the macro "Test" with up
		/// to 30 arguments. Script must define Test. The module is removed again once the macro has
		/// run or failed, so the workbook can run another script.
		/// </summary>
		public void RunMacro(string Script, params Object[] par)
		{
			// Данный код выполняется для внедрения макросов в текущую книгу.
			// ВНИМАНИЕ: MS Excel требует разрешения на доступ к VBA2
			// с помошью VBA2 объектной модели. Это задается на вкладке Макросы
			// Безопасность в MS Excel. 
			// Добавляем компонент
			object VBProject = DynamicLink.Invoke(Object, "VBProject", BindingFlags.GetProperty, null);
			object VBComp = DynamicLink.Invoke(VBProject, "VBComponents", BindingFlags.GetProperty, null);
			// Passes 1 as the component type to VBComponents.Add.
			object oModule = DynamicLink.Invoke(VBComp, "Add", BindingFlags.InvokeMethod, 1);
			DynamicLink.InvokeSetProperty(oModule, "Name", "TestModule");

			// Вводим программу
			object CodeModule = DynamicLink.Invoke(oModule, "CodeModule", BindingFlags.GetProperty, null);
			DynamicLink.Invoke(CodeModule, "AddFromString", BindingFlags.InvokeMethod, Script);
			// Application.Run takes the macro name plus 30 optional arguments; slots left unset
			// stay Type.Missing.
			object[] runArgs = new object[31];
			for (int i = 0; i < 31; i++) runArgs[i] = Type.Missing;
			// Arguments start at slot 1 because slot 0 holds the macro name. More than 30
			// arguments makes CopyTo throw.
			par.CopyTo(runArgs, 1);
			runArgs[0] = "Test";

			// Requires the parent to be the MSO Application; any other IApplication gives null
			// here.
			try
			{
				DynamicLink.Invoke((parent as Application).Object, "Run", BindingFlags.InvokeMethod, runArgs);
			}
			finally
			{
				DynamicLink.Invoke(VBComp, "Remove", BindingFlags.InvokeMethod, oModule);
			}
		} 

		#endregion
	}
}
