/*
 * Stands for one row, or a block of consecutive rows, of a sheet reached through late binding.
 * Index holds the first row and index2 the last, both 0-based because the constructors subtract 1
 * from the 1-based numbers they are given; the single-index constructor makes the two equal.
 * Insert, Delete, ClearContents and NumberFormat act on the whole block, while AutoFit and
 * RowHeight act on the single row object.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO {
    internal class Row : HasIndex, IRow {
        private object row;
        private int index2;
        private object rows;
        private Rows parent;

        public Row(object obj, Rows parent) {
            row = obj;
            this.parent = parent;
        }

        /// <summary>
        /// Converts the 1-based row number to 0-based: index 5 stores Index 4.
        /// </summary>
        private Row(object obj, int index, Rows parent) : this(obj, parent) {
            Index = index - 1;
        }

        public Row(object obj, int index, object rows, Rows parent) : this(obj, index, parent) {
            this.rows = rows;
            this.index2 = index - 1;
        }
        /// <summary>
        /// Block form: index 3 and index2 5 give Index 2 and index2 4, a block of three rows.
        /// </summary>
        public Row(object obj, int index, int index2, object rows, Rows parent) : this(obj, index, parent) {
            this.rows = rows;
            this.index2 = index2 - 1;
        }

        public Rows Parent { get { return parent; } }

        public void AutoFit() {
            DynamicLink.Invoke(row, "optimalHeight", BindingFlags.SetProperty, new object[] { true });
        }

        public void Insert() {
            // Inserts as many rows as the block holds before this row's position.
            DynamicLink.Invoke(rows, "insertByIndex", BindingFlags.InvokeMethod, new object[] { Index, index2 - Index + 1 });
        }

        public double RowHeight {
            // Worked number: a height of 4500 reads as 4.5 / Consts.CoefRow. The setter multiplies
            // back and truncates with (int), so a round trip can lose a fraction.
            get { return Convert.ToDouble(DynamicLink.Invoke(row, "height", BindingFlags.GetProperty)) / 1000 / Consts.CoefRow; }
            set { DynamicLink.Invoke(row, "height", BindingFlags.SetProperty, new object[] { (int)(value * 1000 * Consts.CoefRow) }); }
        }
        #region Copy
        /// <summary>
        /// Copies columns 0 to Count-1 of this block's rows to the destination row's first row,
        /// starting at column 0, using the sheet's copyRange with a cell address and a range
        /// address.
        /// </summary>
        private void Copy(IRow row) {
            object workSheet = this.Parent.ParentWorkSheet.Object;
            object oCols = DynamicLink.Invoke(workSheet, "getColumns", BindingFlags.InvokeMethod);
            Int32 ncols = (Int32)DynamicLink.Invoke(oCols, "Count", BindingFlags.GetProperty);
            object sourceRange = DynamicLink.Invoke(workSheet, "getCellRangeByPosition", BindingFlags.InvokeMethod,
                new object[] { 0, this.Index, ncols - 1, this.index2 });
            object rangeAddress = DynamicLink.Invoke(sourceRange, "getRangeAddress", BindingFlags.InvokeMethod);
            object celladdress = DynamicLink.Invoke(DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod,
                new object[] { 0, (row as Row).Index }), "getCellAddress", BindingFlags.InvokeMethod);
            DynamicLink.Invoke(workSheet, "copyRange", BindingFlags.InvokeMethod, new object[] { celladdress, rangeAddress });
        }

        public void Copy(object destination) {
            // Only Row destinations are copied and any other object is ignored without error; the
            // cast to Row makes the call pick the private IRow overload.
            if (destination is Row)
                Copy(destination as Row);
        }
        #endregion

        public void Delete() {
            // Removes the row at Index once per pass, as many times as the block has rows; each
            // removal moves the next row of the block up to Index.
            for (int i = 0; i < index2 - Index + 1; i++)
                DynamicLink.Invoke(rows, "removeByIndex", BindingFlags.InvokeMethod, new object[] { Index, 1 });
        }

        public void ClearContents() {
            // Clears only the first 256 columns of each row of the block, one cell at a time; Range
            // takes 1-based row and column.
            for (int r = Index; r <= index2; r++)
                for (int i = 1; i <= 256; i++)
                    Parent.ParentWorkSheet.Range[r + 1, i].Value = "";
        }

        public string NumberFormat {
            // Rows are 1-based here, so Index+1 to index2+1 covers the block; Range takes the
            // first and last row and receives the format.
            set { Parent.ParentWorkSheet.Range[Parent.ParentWorkSheet.Rows[Index + 1], Parent.ParentWorkSheet.Rows[index2 + 1]].NumberFormat = value; }
        }
        public int HorizontalAlignment {
            set { Application.NotImplement("HorizontalAlignment"); }
        }
        public IFont Font {
            get { Application.NotImplement("Font"); return new Font(null); }
        }
        public IInterior Interior {
            get { Application.NotImplement("Interior"); return new Interior(null); }
        }
    }
}
