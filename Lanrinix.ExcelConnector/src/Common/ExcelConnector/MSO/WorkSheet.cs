/*
 * Wraps one Excel worksheet and forwards most members by name through Application.Invoke. Columns,
 * Rows, Cells and Range fetch nothing themselves: each builds a new wrapper over the worksheet
 * object. Range lookups therefore resolve against the whole sheet, and repointing one returned
 * Range leaves later reads unaffected. Navigation, naming, protection, activation, page setup,
 * page breaks, outline and hyperlinks are thin forwards that wrap whatever Excel returns.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO {
	internal class WorkSheet : AbstractObjectClass, IWorkSheet {
		public WorkSheet(Object Obj) : base(Obj) { }

		#region IWorkSheet Members

		public IColumns Columns {
			// The Columns constructor fetches the sheet's Columns collection; its indexers go back
			// to the sheet object.
			get { return new Columns(Object); }
		}

		public IRows Rows {
			get { return new Rows(Object); }
		}

		public IRange Cells {
			// Cells and Range return identical wrappers over the sheet.
			get { return new Range(Object); }
		}

		public IRange Range {
			get { return new Range(Object); }
		}

		/// <summary>
		/// WS must be this back end's WorkSheet; param goes as Copy's first positional argument and
		/// WS's object as the second.
		/// </summary>
		public void Copy(Object param, IWorkSheet WS) {
			Application.Invoke(Object, "Copy", System.Reflection.BindingFlags.InvokeMethod, param, (WS as WorkSheet).Object);
		}

		public IWorkSheet Next {
			get {
				// On the last sheet Excel returns nothing, and so does this.
				Object next = Application.Invoke(Object, "Next", System.Reflection.BindingFlags.GetProperty, null);
				if (next == null)
					return null;
				return new WorkSheet(next);
			}
		}

		public string Name {
			get {
				// Unboxed straight to string.
				return (string)Application.Invoke(Object, "Name", System.Reflection.BindingFlags.GetProperty, null);
			}
			set {
				Application.Invoke(Object, "Name", System.Reflection.BindingFlags.SetProperty, value);
			}
		}

		public IPageSetup PageSetup {
			get { return new PageSetup(Application.Invoke(Object, "PageSetup", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		public IHPagebreaks HPagebreaks {
			get { return new HPagebreaks(Application.Invoke(Object, "HPagebreaks", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		public void Delete() {
			Application.Invoke(Object, "Delete", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public IOutline Outline {
			get { return new Outline(Application.Invoke(Object, "Outline", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		public int Index {
			get { return (int)Application.Invoke(Object, "Index", System.Reflection.BindingFlags.GetProperty, null); }
		}

		public IHyperlinks Hyperlinks {
			get { return new Hyperlinks(Application.Invoke(Object, "Hyperlinks", System.Reflection.BindingFlags.GetProperty, null)); }
		}

		public void Protect() {
			Application.Invoke(Object, "Protect", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		/// <summary>
		/// Password is passed as Protect's first argument.
		/// </summary>
		public void Protect(string Password) {
			Application.Invoke(Object, "Protect", System.Reflection.BindingFlags.InvokeMethod, Password);
		}

		public void Select() {
			Application.Invoke(Object, "Select", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public void Activate() {
			Application.Invoke(Object, "Activate", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		#endregion
    }
}
