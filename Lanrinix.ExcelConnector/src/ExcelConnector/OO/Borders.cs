using System;
using System.Reflection;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO
{
    /// <summary>
    /// Calc borders wrapper. The indexer picks a border side and returns this same object, so later
    /// setters act on the side picked last.
    /// </summary>
    internal class Borders : AbstractObjectClass, IBorders
    {
        object border;
        string lineType;
        object range;

        public Borders(object obj)
            :
            base(obj)
        {
        }

        public Borders(object obj, object range)
            :
            this(obj)
        {
            this.range = range;
        }

        public IBorders this[int index]
        {
            get
            {
                // Indexes 7 to 12 stand for left, top, bottom, right, vertical and horizontal
                // lines; any other index keeps the previous lineType.
                switch (index)
                {
                    case 7: lineType = "leftLine"; break;
                    case 8: lineType = "topLine"; break;
                    case 9: lineType = "bottomLine"; break;
                    case 10: lineType = "rightLine"; break;
                    case 11: lineType = "verticalLine"; break;
                    case 12: lineType = "horizontalLine"; break;
                }

                border = DynamicLink.Invoke(Object, lineType,
                              BindingFlags.GetProperty, null);

                return this;
            }
        }

        public int LineStyle
        {
            // Every line style is stored as the -4138 weight; the value passed in is ignored.
            set { Weight = -4138; }
        }

        public int Weight
        {
            set
            {
                int t = value;
                // Maps Excel weight codes to Calc line widths: -4138 to 100, 2 to 20, 4 to 200;
                // other values pass through unchanged.
                switch (value)
                {
                    case -4138: t = 100; break;
                    case 1: t = 1; break;
                    case 2: t = 20; break;
                    case 4: t = 200; break;
                }

                // With no side chosen, every side from 7 to 12 is set in turn, each through the
                // indexer.
                if (border == null)
                {
                    for (int i = 7; i <= 12; i++)
                        this[i].Weight = value;
                }
                else
                {
                    DynamicLink.Invoke(border,
                                 "innerLineWidth",
                      BindingFlags.SetProperty,
                      new object[] { t });

                    // The changed line is written back to the border object, then the border to
                    // the range, for the change to take effect.
                    DynamicLink.Invoke(Object, lineType,
                                       BindingFlags.SetProperty,
                                       new object[] { border });
                }
                // Needs the range from the two-argument constructor; built with one argument,
                // range is null here.
                DynamicLink.Invoke(range, "tableBorder",
                                   BindingFlags.SetProperty,
                                   new object[] { Object });
            }
        }

        public int ColorIndex
        {
            set
            {
                // -4105 is taken as index 1 from the colour table.
                if (value == -4105)
                    value = 1;

                if (border == null)
                {
                    for (int i = 7; i <= 12; i++)
                        this[i].ColorIndex = value;
                }
                else
                {
                    DynamicLink.Invoke(border, "color",
                      BindingFlags.SetProperty,
                      new object[] { Colors.Item(value) });

                    DynamicLink.Invoke(Object, lineType,
                                       BindingFlags.SetProperty,
                                       new object[] { border });
                }

                DynamicLink.Invoke(range, "tableBorder",
                                   BindingFlags.SetProperty,
                                   new object[] { Object });
            }
        }
    }
}
