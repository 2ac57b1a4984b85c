/*
 * Wraps the document's sheet collection, translating 1-based IWorkSheets indexes to the zero-based
 * positions that getByIndex and insertNewByName take. Every Add path inserts a sheet under a
 * generated unique name and then reads it back by index, and each lookup builds a new WorkSheet
 * wrapper.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class WorkSheets : AbstractObjectClass, IWorkSheets
    {
		private new WorkBook parent;
        private WorkSheets(object obj):base(obj){;}

        public WorkSheets(object obj, WorkBook parent)
			: this(obj)
		{
			this.parent = parent;
		}

        #region IWorkSheets Members

		public WorkBook Parent
		{
			get { return parent; }
		}

        private void Add(int i)
        {
            // Names the new sheet "new" plus the first number from the current count on that no
            // sheet has taken.
            int n = Count;
            while ((bool)DynamicLink.Invoke(Object, "hasByName", BindingFlags.InvokeMethod, "new" + n.ToString()))
                n++;
            // Position i is zero-based: 0 puts the new sheet first, and Count appends it last.
            DynamicLink.Invoke(Object, "insertNewByName", BindingFlags.InvokeMethod, "new" + n.ToString(), i);
        }

        #region IWorkSheets Members

        public IWorkSheet Add()
        {
            Add(Count);
            return this[Count];
        }
        private int Find(IWorkSheet workSheet)
        {
            // Returns the zero-based position of the last sheet whose name matches, or -1 when
            // none does.
            int res = -1;
            for (int i = 1; i <= Count; i++)
            {
                if (this[i].Name == workSheet.Name)
                    res = i - 1;
            }
            return res;
        }

        public IWorkSheet Add(object after, IWorkSheet workSheet)
        {
            int i = Find(workSheet);
            // A sheet at 1-based position 2 gives Find 1, so the new sheet is inserted at
            // zero-based 2 and returned as this[3], the sheet right after it.
            Add(i + 1);
            
            return this[i + 2];
        }

        public IWorkSheet Add(IWorkSheet workSheet)
        {
            int i = Find(workSheet);
            Add(i);
            return this[i + 1];
        }

        #endregion

        public IWorkSheet this[int index]
        {
            get { return new WorkSheet(DynamicLink.Invoke(Object, "getByIndex", BindingFlags.InvokeMethod, index - 1), this); }
        }

        public IWorkSheet this[string name]
        {
            get
            {
				IWorkSheet w;
				try{
					w = new WorkSheet( (DynamicLink.Invoke(Object, "getByName", BindingFlags.InvokeMethod, name)) , this);
				}catch{
					// Reached on any failure of the first lookup. The name is retried with every
					// '.' and '-' replaced by '_', so "a.b-c" becomes "a_b_c", and a second
					// failure propagates.
					string s=Strings.Replace(name,'.','_');s=Strings.Replace(s,'-','_');
					w=new WorkSheet(DynamicLink.Invoke(Object, "getByName", BindingFlags.InvokeMethod, s), this);
				}
				return w;
            }
        }

        public int Count
        {
            get
            {
                return (int)DynamicLink.Invoke(Object, "getCount", BindingFlags.InvokeMethod);
            }
        }

        #endregion
    }
}
