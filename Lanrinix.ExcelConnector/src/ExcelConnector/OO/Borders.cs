/*
 * Edits the borders of a spreadsheet range through an OpenOffice-style table border object reached
 * by late binding. The indexer selects one line by its Consts.Borders code, storing the property
 * name in lineType and the fetched line in border. Weight and ColorIndex then edit that line. With
 * no line selected, they walk every code through the indexer so each side gets the same setting.
 * Each change is written back into Object, and then Object goes into the tableBorder property of
 * range, which comes from the two-argument constructor.
 */
using System;
using System.Reflection;

using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Borders : AbstractObjectClass, IBorders
    {
        /// <summary>
        /// The line last fetched by the indexer. It stays null until the indexer is first used,
        /// which is how Weight and ColorIndex tell an all-sides call from a single-side one.
        /// </summary>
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
                // An index matching no case leaves lineType as it was, so the previous line is
                // fetched again, or a null name on first use.
                switch (index)
                {
                    case (int)Consts.Borders.LeftLine: lineType = "leftLine"; break;
                    case (int)Consts.Borders.TopLine: lineType = "topLine"; break;
                    case (int)Consts.Borders.BottomLine: lineType = "bottomLine"; break;
                    case (int)Consts.Borders.RightLine: lineType = "rightLine"; break;
                    case (int)Consts.Borders.VerticalLine: lineType = "verticalLine"; break;
                    case (int)Consts.Borders.HorizontalLine: lineType = "horizontalLine"; break;
                }

                border = DynamicLink.Invoke(Object, lineType,
                              BindingFlags.GetProperty, null);

                return this;
            }
        }

        public int LineStyle
        {
            // Every line style is stored as the Medium weight; the value passed in is ignored.
            set { Weight = (int)Consts.Weight.Medium; }
        }

        public int Weight
        {
            set
            {
                int width = value;
                // Maps Excel weight codes to Calc line widths: Medium to 100, Thin to 20, Thick to
                // 200; other values pass through unchanged.
                switch (value)
                {
                    case (int)Consts.Weight.Medium: width = 100; break;
                    // HairLine maps to width 1.
                    case (int)Consts.Weight.HairLine: width = 1; break;
                    case (int)Consts.Weight.Thin: width = 20; break;
                    case (int)Consts.Weight.Thick: width = 200; break;
                }

                if (border == null)
                {
                    // Visits every integer from LeftLine to HorizontalLine. Each pass selects one
                    // line through the indexer and recurses with the original Excel code, so the
                    // width mapping runs once per line.
                    for (int i = (int)Consts.Borders.LeftLine; i <= (int)Consts.Borders.HorizontalLine; i++)
                        this[i].Weight = value;
                }
                else
                {
                    // The new width is set on the fetched line first, and then the line is stored
                    // back on Object under lineType. This way Object holds the change before it is
                    // sent to range.
                    DynamicLink.Invoke(border,
                                 "innerLineWidth",
                      BindingFlags.SetProperty,
                      new object[] { width });

                    DynamicLink.Invoke(Object, lineType,
                                       BindingFlags.SetProperty,
                                       new object[] { border });
                }
                // Runs after either branch, so in the all-sides case range receives Object once
                // per side and once more here.
                DynamicLink.Invoke(range, "tableBorder",
                                   BindingFlags.SetProperty,
                                   new object[] { Object });
            }
        }

        public int ColorIndex
        {
            set
            {
                // The automatic colour code becomes palette index 1 before the lookup in Colors.
                if (value == (int)Consts.ColorIndex.Auto)
                    value = 1;

                if (border == null)
                {
                    for (int i = (int)Consts.Borders.LeftLine; i <= (int)Consts.Borders.HorizontalLine; i++)
                        this[i].ColorIndex = value;
                }
                else
                {
                    // Colors.Item turns the palette index into the int stored in the line's color
                    // property.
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
