/*
 * Gives column access for a sheet through late-bound calls on its object model. The constructor
 * reads the column collection of the passed object with getColumns. The indexers and Group go
 * through the sheet object instead, so they need the three-argument constructor, which is the only
 * one that sets workSheet. Every Column returned gets a 1-based index, a column collection and
 * this Columns as its parent.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO {
    internal class Columns : IColumns {
        private object workSheet;
        private object columns;
        private object parent;
        private WorkSheet parentWorkSheet;
        public Columns(object obj) {
            parent = obj;
            columns = DynamicLink.Invoke(parent, "getColumns", BindingFlags.InvokeMethod);
        }

        public Columns(object obj, object workSheet, WorkSheet parentWorkSheet) : this(obj) {
            this.workSheet = workSheet;
            this.parentWorkSheet = parentWorkSheet;
        }
        public WorkSheet ParentWS {
            get { return parentWorkSheet; }
        }

        public IColumn this[int index] {
            get {
                // Converts the 1-based index to 0-based: index 3 reads the cell at column 2, row
                // 0, and then takes the single column that holds it.
                object cell = DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod, new object[] { index - 1, 0 });
                object columns = DynamicLink.Invoke(cell, "getColumns", BindingFlags.InvokeMethod);
                return new Column(DynamicLink.Invoke(columns, "getByIndex", BindingFlags.InvokeMethod, new object[] { 0 }), index, this.columns, this);
            }
        }

        public IColumn this[string name] {
            get {
                object columns = DynamicLink.Invoke(workSheet, "getColumns", BindingFlags.InvokeMethod);
                object column = DynamicLink.Invoke(columns, "getByName", BindingFlags.InvokeMethod, new object[] { name });
                // The 1-based index comes from the column's 0-based start, as the number indexer keeps it.
                object address = DynamicLink.Invoke(column, "getRangeAddress", BindingFlags.InvokeMethod);
                return new Column(column, (int)DynamicLink.Invoke(address, "StartColumn", BindingFlags.GetProperty) + 1, columns, this);
            }
        }

        public void AutoFit() {
            // Sets optimalWidth on the whole collection read in the constructor, so every column
            // in it is fitted in one call.
            DynamicLink.Invoke(this.columns, "optimalWidth", BindingFlags.SetProperty, new object[] { true });
        }

        public void Group() {
            // Groups the columns of the range address of the object passed to the constructor,
            // using the sheet's group method with TableOrientation COLUMNS.
            DynamicLink.Invoke(
                workSheet,
                "group",
                BindingFlags.InvokeMethod,
                new object[] { DynamicLink.Invoke(this.parent, "getRangeAddress", BindingFlags.InvokeMethod), DynamicLink.GetEnumValue("com.sun.star.table.TableOrientation", "COLUMNS") });
        }

        public Int32 Count {
            get {
                return (Int32)DynamicLink.Invoke(this.columns, "getCount", BindingFlags.InvokeMethod);
            }
        }
    }
}
