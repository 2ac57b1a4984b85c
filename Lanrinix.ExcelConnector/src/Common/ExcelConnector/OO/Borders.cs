using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO
{
    #region Borders
    /// <summary>
    /// Wraps a UNO TableBorder struct. Because it is a copy, every change is written back to the
    /// range through tableBorder.
    /// </summary>
    class Borders : IBorders
    {
        object _Obj;
        object _Border;
        string _LineType;
        object _Range;

        #region Constructors

        public Borders(object Obj)
        {
            _Obj = Obj;
        }

        public Borders(object Obj, object Range) : this(Obj)
        {
            _Range = Range;
        }

        #endregion  Constructors

        #region IBorders Members

        /// <summary>
        /// The indexer selects one edge with the Excel xlEdge or xlInside constants 7 to 12, then
        /// returns this same instance; any other index keeps the edge chosen earlier.
        /// </summary>
        public IBorders this[int index]
        {
            get
            {
                switch (index)
                {
                    case 7: //win32com.client.constants.xlEdgeLeft
                        _Border = OO.Application.Invoke(_Obj, "leftLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "leftLine";
                        break;

                    case 8: //win32com.client.constants.xlEdgeTop
                        _Border = OO.Application.Invoke(_Obj, "topLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "topLine";
                        break;

                    case 9: //win32com.client.constants.xlEdgeBottom
                        _Border = OO.Application.Invoke(_Obj, "bottomLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "bottomLine";
                        break;

                    case 10: //win32com.client.constants.xlEdgeRight
                        _Border = OO.Application.Invoke(_Obj, "rightLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "rightLine";
                        break;

                    case 11: //win32com.client.constants.xlInsideVertical
                        _Border = OO.Application.Invoke(_Obj, "verticalLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "verticalLine";
                        break;
                    
                    case 12: //win32com.client.constants.xlInsideHorizontal
                        _Border = OO.Application.Invoke(_Obj, "horizontalLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "horizontalLine";
                        break;
                }
                return this;
            }
        }

        public int LineStyle
        {
            set
            {
                // Any line style is mapped to a medium-weight line, since UNO border lines have no
                // separate style value.
                Weight = -4138; //win32com.client.constants.xlMedium
            }
        }

        public int Weight
        {
            set
            {
                int w = value;
                // Excel weights become innerLineWidth in hundredths of a millimetre: hairline 1,
                // thin 20, medium 100, thick 200; other values are used unchanged.
                switch (value) 
                {
                     case -4138: //win32com.client.constants.xlMedium
                        w = 100;
                        break;
                     case 1: //win32com.client.constants.xlHairline
                        w = 1;
                        break;
                     case 2: //win32com.client.constants.xlThin
                        w = 20;
                        break;
                     case 4: //win32com.client.constants.xlThick
                        w = 200;
                        break;
                }

                // With no edge selected, all six edges get the weight. The first this[i] sets
                // _Border, so later writes go straight to the edge branch.
                if (_Border == null)
                {
                    for (int i = 7; i <= 12; i++)
                    {
                        this[i].Weight = value;
                    }
                }
                else
                {
                    OO.Application.Invoke(_Border, "innerLineWidth", System.Reflection.BindingFlags.SetProperty, w);
                    // The changed BorderLine is a copy, so it must be written back into the struct
                    // before the struct goes back to the range.
                    OO.Application.Invoke(_Obj, _LineType, System.Reflection.BindingFlags.SetProperty, _Border);

                }
                OO.Application.Invoke(_Range, "tableBorder", System.Reflection.BindingFlags.SetProperty, _Obj);

            }
        }

        public int ColorIndex
        {
            set
            {
                // Automatic colour is treated as palette index 1.
                if (value == -4105) //win32com.client.constants.xlColorIndexAutomatic
                    value = 1;

                if (_Border == null)
                {
                    for (int i = 7; i <= 12; i++)
                    {
                        this[i].ColorIndex = value;
                    }
                }
                else
                {
                    OO.Application.Invoke(_Border, "color", System.Reflection.BindingFlags.SetProperty, OO.Colors.Item(value));
                    OO.Application.Invoke(_Obj, _LineType, System.Reflection.BindingFlags.SetProperty, _Border);
                }
                OO.Application.Invoke(_Range, "tableBorder", System.Reflection.BindingFlags.SetProperty, _Obj);
            }
        }
        #endregion
    }
    #endregion
}
