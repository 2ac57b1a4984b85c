/*
 * Adapts a late-bound worksheet collection to IWorkSheets, wrapping each sheet the collection
 * returns in a new WorkSheet. Add forwards to the collection's Add with no argument, with a sheet,
 * or with a leading parameter and a sheet. The indexers read Item by number or by name, and Count
 * reads the collection's count.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.MSO
{
	#region WorkSheets
    class WorkSheets : AbstractObjectClass, IWorkSheets
	{
		#region  Constructors

        public WorkSheets(Object Obj) : base(Obj){}

		#endregion   Constructors

        #region IWorkSheets Members

        public IWorkSheet Add()
        {
            // With no arguments the collection's Add uses its own default position for the new
            // sheet.
            object ws = MSO.Application.Invoke(base.Object, "Add", System.Reflection.BindingFlags.InvokeMethod, null);
            return new WorkSheet(ws);
        }

        public IWorkSheet Add(Object Param, IWorkSheet WS)
        {
            // WS must be a WorkSheet from this namespace, since its inner object is sent as the
            // second argument; Param is sent unchanged as the first.
            object ws = MSO.Application.Invoke(base.Object, "Add", System.Reflection.BindingFlags.InvokeMethod,
                                        Param, (WS as WorkSheet).Object);
            return new WorkSheet(ws);
        }

        public IWorkSheet this[int Index]
        {
            get
            {
                // Index goes to Item as given; unlike the OO collection, no offset is applied
                // here.
                object ws = MSO.Application.Invoke(base.Object, "Item", System.Reflection.BindingFlags.GetProperty, Index);
                return new WorkSheet(ws);
            }
        }

        public IWorkSheet Add(IWorkSheet WS)
        {
            object ws = MSO.Application.Invoke(base.Object, "Add", System.Reflection.BindingFlags.InvokeMethod, (WS as WorkSheet).Object);
            return new WorkSheet(ws);
        }

        public IWorkSheet this[string Name]
        {
            get
            {
                object ws = MSO.Application.Invoke(base.Object, "Item", System.Reflection.BindingFlags.GetProperty, Name);
                return new WorkSheet(ws);
            }
        }

        public int Count
        {
            get
            {
                // The unbox needs the count as a boxed int.
                return (int)MSO.Application.Invoke(base.Object, "Count", System.Reflection.BindingFlags.GetProperty, null);
            }
        }

        #endregion
    }
	#endregion
}
