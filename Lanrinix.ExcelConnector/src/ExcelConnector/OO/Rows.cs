/*
 * Wraps the row collection that getRows returns for a range object, giving 1-based row access,
 * grouping, counting and optimal-height fitting. The one-argument constructor leaves the sheet
 * fields null, yet the indexers and Group use them, so callers need the three-argument form. Each
 * returned Row carries its index, this collection's rows object and this wrapper.
 */
using System;
using System.Collections.Generic;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Rows : IRows
    {
        private object workSheet, rows,parent;
		private WorkSheet parentWorkSheet;

		public Rows(object obj)
		{
			parent=obj;
			rows = DynamicLink.Invoke(parent, "getRows", BindingFlags.InvokeMethod);
		}

        public Rows(object obj, object workSheet, WorkSheet parentWorkSheet)
			: this(obj)
        {
            this.workSheet = workSheet;
			this.parentWorkSheet = parentWorkSheet;
        }

        #region IRows Members

		public WorkSheet ParentWorkSheet
		{
			get { return parentWorkSheet; }
		}

        public IRow this[int index]
        {
			
            get
            {
                // The index is 1-based and counts from the top of the whole sheet: index 4 reads
                // the cell at column 0, row 3, whatever range this collection came from, and then
                // takes that cell's single row.
                object cell = DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod, 0, index - 1);
                object cellRows=DynamicLink.Invoke(cell, "getRows", BindingFlags.InvokeMethod);
				return new Row(DynamicLink.Invoke(cellRows, "getByIndex", BindingFlags.InvokeMethod, 0),index,rows,this);
			}
        }

        public IRow this[string name]
		{
			get
			{
				// A name like "3:5" splits at the first colon into 3 and 5, builds a sheet range
				// from row 3 to row 5 and wraps that range's rows. Without a colon, the whole name
				// must parse as an integer, or Convert.ToInt32 throws.
				int p = name.IndexOf(':');
				if (p >= 0){
					char[] chFirst = new char[p];
					char[] chSecond = new char[name.Length - p - 1];
					name.CopyTo(0, chFirst, 0, p);
					string first = new string(chFirst);
					name.CopyTo(p+1, chSecond, 0, name.Length - p - 1);
					string second = new string(chSecond);

					return new Row(
						(ParentWorkSheet.Range[
							ParentWorkSheet.Rows[Convert.ToInt32(first)],
							ParentWorkSheet.Rows[Convert.ToInt32(second)]
						].Rows as Rows).rows,
						Convert.ToInt32(first),
						Convert.ToInt32(second),
						rows,
						this
					);
				}else
					return this[Convert.ToInt32(name)];
			}
		}
		
		public IRow this[Object index]
		{
			get
			{
				if (index is int)
					return this[(int)index];

				if (index is string)
					return this[(string)index];

				return null;
			}
		}

		public void Group()
		{
			DynamicLink.Invoke(
				workSheet,
				"group",
				BindingFlags.InvokeMethod,
				DynamicLink.Invoke(parent,"getRangeAddress", BindingFlags.InvokeMethod)
				,DynamicLink.GetEnumValue("com.sun.star.table.TableOrientation","ROWS")
			);
		}

        public int Count
        {
            get 
            {
                return (int)DynamicLink.Invoke(rows, "getCount", BindingFlags.InvokeMethod);
            }
        }

		public void AutoFit()
		{
			DynamicLink.Invoke(rows, "optimalHeight", BindingFlags.PutDispProperty,true);
		}

		#endregion
	}
}
