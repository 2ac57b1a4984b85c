/*
 * Adapts a table-border struct to IBorders. The indexer selects one side by a Consts.Borders
 * value, storing that line struct in _Border and its property name in _LineType, and returns this
 * same instance, so a following Weight or ColorIndex set edits that side. The setters write the
 * line back into the border struct and then assign the whole struct to the range's tableBorder
 * property. When no side is selected, they recurse over every side from LeftLine to
 * HorizontalLine.
 */
using System;
using Lanrinix.Common.ExcelConnector.Interfaces;

namespace Lanrinix.Common.ExcelConnector.OO
{
    #region Borders
    class Borders : IBorders
    {
        /// <summary>
        /// The tableBorder struct read from the range.
        /// </summary>
        object _Obj;
        /// <summary>
        /// The selected side's line struct; null until the indexer picks a side.
        /// </summary>
        object _Border;
        string _LineType;
        /// <summary>
        /// The range whose tableBorder receives _Obj after each change; it stays null when the
        /// one-argument constructor is used.
        /// </summary>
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

        public IBorders this[int index]
        {
            get
            {
                // A value that matches no case leaves the previous side selected, and the same
                // instance is still returned.
                switch (index)
                {
                    case (int)Consts.Borders.LeftLine:
                        _Border = OO.Application.Invoke(_Obj, "leftLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "leftLine";
                        break;

                    case (int)Consts.Borders.TopLine:
                        _Border = OO.Application.Invoke(_Obj, "topLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "topLine";
                        break;

                    case (int)Consts.Borders.BottomLine:
                        _Border = OO.Application.Invoke(_Obj, "bottomLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "bottomLine";
                        break;

                    case (int)Consts.Borders.RightLine:
                        _Border = OO.Application.Invoke(_Obj, "rightLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "rightLine";
                        break;

                    case (int)Consts.Borders.VerticalLine:
                        _Border = OO.Application.Invoke(_Obj, "verticalLine", System.Reflection.BindingFlags.GetProperty, null);
                        _LineType = "verticalLine";
                        break;
                    
                    case (int)Consts.Borders.HorizontalLine:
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
                // Whatever style is given, the lines are set to the Medium weight, that is width
                // 100.
                Weight = (int)Consts.Weight.Medium;
            }
        }

        public int Weight
        {
            set
            {
                // Consts.Weight values map to widths 100, 1, 20 and 200; any other value is used
                // directly as the width. For example, Thin gives innerLineWidth 20.
                int width = value;
                switch (value) 
                {
                     case (int)Consts.Weight.Medium:
                        width = 100;
                        break;
                     case (int)Consts.Weight.HairLine:
                        width = 1;
                        break;
                     case (int)Consts.Weight.Thin:
                        width = 20;
                        break;
                     case (int)Consts.Weight.Thick:
                        width = 200;
                        break;
                }

                // After the loop _Border keeps the last side selected, so later sets on this
                // instance reach only that side.
                if (_Border == null)
                {
                    // Every integer from LeftLine to HorizontalLine is tried; a value in that span
                    // that matches no case applies the change to the previously selected side
                    // again.
                    for (int i = (int)Consts.Borders.LeftLine; i <= (int)Consts.Borders.HorizontalLine; i++)
                    {
                        this[i].Weight = value;
                    }
                }
                else
                {
                    OO.Application.Invoke(_Border, "innerLineWidth", System.Reflection.BindingFlags.SetProperty, width);
                    OO.Application.Invoke(_Obj, _LineType, System.Reflection.BindingFlags.SetProperty, _Border);

                }
                // Also runs after each recursive call, so the whole struct is written back once
                // per side and once more at the end.
                OO.Application.Invoke(_Range, "tableBorder", System.Reflection.BindingFlags.SetProperty, _Obj);

            }
        }

        public int ColorIndex
        {
            set
            {
                // Auto is changed to index 1 before the color lookup in OO.Colors.Item.
                if (value == (int)Consts.ColorIndex.Auto)
                    value = 1;

                if (_Border == null)
                {
                    for (int i = (int)Consts.Borders.LeftLine; i <= (int)Consts.Borders.HorizontalLine; i++)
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
