/*
 * Wraps the document's sheet collection for IWorkSheets. It turns the interface's 1-based indexes
 * into the 0-based getByIndex positions and wraps each sheet in a WorkSheet linked back to this
 * collection. The Add overloads insert a sheet under a generated name at a computed 0-based
 * position and then read the new sheet back by its 1-based index. For the overloads that take a
 * sheet, the position comes from Find, which compares sheet names.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO
{
    #region WorkSheets
    class WorkSheets : IWorkSheets
	{
        object _WSs;
        WorkBook _Parent;

		#region  Constructors

        private WorkSheets(object Obj)
        {
            _WSs = Obj;
        }
        
        public WorkSheets(object Obj, WorkBook Parent) : this(Obj)
        {
            _Parent = Parent;
        }

		#endregion   Constructors

        #region IWorkSheets Members

        public object Object
        {
            get
            {
                return _WSs;
            }
        }

        public WorkBook Parent
        {
            get { return _Parent; }
        }

        /// <summary>
        /// i is the 0-based position passed to insertNewByName. With three sheets where "new3" is
        /// taken, the new sheet is named "new4".
        /// </summary>
        private void Add(int i)
        {
            // New sheets are named "new" plus the first number from the current count on that no
            // sheet has taken.
            int n = Count;
            while ((bool)OO.Application.Invoke(_WSs, "hasByName", System.Reflection.BindingFlags.InvokeMethod, "new" + n.ToString()))
                n++;
            OO.Application.Invoke(_WSs, "insertNewByName", System.Reflection.BindingFlags.InvokeMethod, "new" + n.ToString(), i);
        }

        public IWorkSheet Add()
        {
            // Appends at 0-based position Count; since Count is read again after the insert,
            // this[Count] is the new last sheet.
            Add(Count);
            return this[Count];
        }

        private int Find(IWorkSheet WS)
        {
            // Checks every sheet and keeps the 0-based position of the last one whose Name equals
            // WS.Name, or -1 when none matches.
            int position = -1;
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Name == WS.Name)
                    position = i-1;
            }
            return position;
        }

        public IWorkSheet Add(Object Param, IWorkSheet WS)
        {
            int position = Find(WS);
            // Inserts after WS, at 0-based position+1, so its 1-based index is position+2.
            Add(position + 1);
            // If WS is not found, position is -1, so the sheet goes in first and this[1] is
            // returned.
            return this[position + 2];
       }

        public IWorkSheet Add(IWorkSheet WS)
        {
            int position = Find(WS);
            // Inserts before WS; if WS is not found, position is -1.
            Add(position);
            return this[position + 1];

        }
        public IWorkSheet this[int Index]
        {
            get
            {
                // Converts the 1-based Index to getByIndex's 0-based position, so Index 1 is the
                // first sheet.
                return new WorkSheet(OO.Application.Invoke(_WSs, "getByIndex", System.Reflection.BindingFlags.InvokeMethod, Index - 1), this);
            }
        }

        public IWorkSheet this[string Name]
        {
            get
            {
                return new WorkSheet(OO.Application.Invoke(_WSs, "getByName", System.Reflection.BindingFlags.InvokeMethod, Name), this);
            }
        }

        public int Count
        {
            get
            {
                return (int)OO.Application.Invoke(_WSs, "getCount", System.Reflection.BindingFlags.InvokeMethod, null);
            }
        }

        #endregion
    }
	#endregion
}
