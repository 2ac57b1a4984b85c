/*
 * Calc-side rows of a range or sheet. The constructor keeps the parent object and fetches its rows
 * with getRows. The three-argument form also keeps the sheet object and the owning WorkSheet,
 * which indexing and Group need. A row lookup goes through a single cell of the sheet to reach
 * that row.
 */
using System;
using System.Collections.Generic;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO {
	internal class Rows : IRows {
		private Object _WS;
		private Object _Rows;
		private Object _Parent;
		private WorkSheet _ParentWS;
		public Rows(Object Obj) {
			_Parent = Obj;
			_Rows = Application.Invoke(_Parent, "getRows", System.Reflection.BindingFlags.InvokeMethod, null);
		}

		public Rows(Object Obj, Object WS, WorkSheet ParentWS) : this(Obj) {
			_WS = WS;
			_ParentWS = ParentWS;
		}

		public WorkSheet ParentWS { get { return _ParentWS; } }

		public IRow this[int Index] {
			get {
				// Indexes are 1-based for the caller: Index 5 asks for the cell at column 0, row
				// 4, and wraps the first row of that cell's rows.
				var cell = Application.Invoke(_WS, "getCellByPosition", System.Reflection.BindingFlags.InvokeMethod, 0, Index - 1);
				var cellRows = Application.Invoke(cell, "getRows", System.Reflection.BindingFlags.InvokeMethod, null);
				return new Row(Application.Invoke(cellRows, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, 0), Index, _Rows, this);
			}
		}
		public IRow this[String Name] {
			get {
				// "3:7" splits into From "3" and To "7". The WorkSheet builds a range spanning its
				// rows 3 and 7, and the Row wraps that range's rows with both bounds. Without a
				// colon the text must parse as an integer, or Convert throws FormatException.
				int Split = Name.IndexOf(':');
				if (Split >= 0) {
					char[] charFrom = new char[Split];
					char[] charTo = new char[Name.Length - Split - 1];
					Name.CopyTo(0, charFrom, 0, Split);
					string From = new string(charFrom);
					Name.CopyTo(Split + 1, charTo, 0, Name.Length - Split - 1);
					string To = new string(charTo);
					return new Row((ParentWS.Range[ParentWS.Rows[Convert.ToInt32(From)], ParentWS.Rows[Convert.ToInt32(To)]].Rows as Rows)._Rows, Convert.ToInt32(From), Convert.ToInt32(To), _Rows, this);
				}
				else {
					return this[Convert.ToInt32(Name)];
				}
			}
		}
		public IRow this[object Index] {
			get {
				if (Index is int) {
					return this[(int)Index];
				} else if (Index is string) {
					return this[(string)Index];
				}
				return null;
			}
		}
		public void Group() {
			var addr = Application.Invoke(_Parent, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
			// Groups the parent's cell range by rows on the sheet object.
			var orient = Application.GetEnumValue("com.sun.star.table.TableOrientation", "ROWS");
			Application.Invoke(_WS, "group", System.Reflection.BindingFlags.InvokeMethod, addr, orient);
		}

		public int Count { get { return (int)Application.Invoke(_Rows, "getCount", System.Reflection.BindingFlags.InvokeMethod, null); } }

		public void AutoFit() {
			// Sets optimalHeight on the whole rows collection.
			Application.Invoke(_Rows, "optimalHeight", System.Reflection.BindingFlags.SetProperty, true);
		}
	}
}
