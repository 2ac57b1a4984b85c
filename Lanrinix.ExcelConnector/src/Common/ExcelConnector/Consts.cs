/*
 * Gathers fixed values for spreadsheet formatting in one static class. Nested enums give explicit
 * integer codes for colours, number formats, insert and delete shifts, border edges, line styles,
 * weights and alignment. A list of worksheet function names and a table of number-format strings
 * sit alongside them, and the table lines up with the NumberFormat enum by position. Two scaling
 * coefficients complete the class. The only state is the two public static arrays, which any
 * caller can read or overwrite.
 */
#region

using System;
using System.Linq;
using System.Runtime.InteropServices;

#endregion

namespace Lanrinix.Common.ExcelConnector
{
    /// <summary>
    /// ComVisible(false) keeps this class out of what COM clients can see, while the Guid attribute
    /// still gives it a fixed identity.
    /// </summary>
    [Guid("0DADF34E-4905-3C24-9A16-60921759A8F9")]
    [ComVisibleAttribute(false)]
    public static class Consts
    {
        /// <summary>
        /// Members carry explicit codes rather than a 0-based sequence, so each number is the
        /// meaning. Reordering members is harmless, but renumbering changes the value an int
        /// receives. IBorders.ColorIndex and IInterior.ColorIndex take plain ints, so a member
        /// reaches them by a cast; for example, (int)ColorIndex.None is -4142.
        /// </summary>
        public enum ColorIndex
        {
            Auto = -4105,
            /// <summary>
            /// The same -4142 is LineStyle.LineStyleNone and the no-underline code the Font wrapper
            /// tests against. Comparing it across these enums needs a cast to int first, since the
            /// enum types differ.
            /// </summary>
            None = -4142
        }
        /// <summary>
        /// Values run from 0 to 11 without gaps, and each equals the position of its pattern in
        /// NumberFormats, so NumberFormats[(int)format] picks the matching string. A new member
        /// needs a string appended at the same index, or indexing by it runs past the end with
        /// IndexOutOfRangeException.
        /// </summary>
        public enum NumberFormat
        {
            /// <summary>
            /// Index 0 holds the literal "General" pattern, which applies no fixed layout.
            /// </summary>
            General = 0,
            /// <summary>
            /// Pattern "#,##0.00" uses thousands separators and two decimals, so 1234.5 shows as
            /// 1,234.50.
            /// </summary>
            Number = 1,
            /// <summary>
            /// Pattern "#,##0.00$" is the Number layout followed by a literal $ sign, so 1234.5
            /// shows as 1,234.50$.
            /// </summary>
            Money = 2,
            /// <summary>
            /// This is an accounting-style pattern whose ';' separators split it into sections for
            /// positive, negative, zero and text values; negatives appear in parentheses.
            /// </summary>
            Financial = 3,
            /// <summary>
            /// The pattern shows the day, the full month name and a four-digit year, then a literal
            /// suffix. Its trailing ';@' section lets text entries show unchanged.
            /// </summary>
            Date = 4,
            /// <summary>
            /// The pattern shows hours, minutes and seconds of the fractional day, so 0.75 shows as
            /// 18:00:00.
            /// </summary>
            Time = 5,
            /// <summary>
            /// Pattern "0.00%" multiplies by 100 for display, so 0.125 shows as 12.50%.
            /// </summary>
            Percent = 6,
            Fractional = 7,
            /// <summary>
            /// Pattern "0.00E+00" gives scientific notation with two decimals, so 12345 shows as
            /// 1.23E+04.
            /// </summary>
            Exponential = 8,
            /// <summary>
            /// Pattern "@" shows the cell as text, exactly as entered.
            /// </summary>
            Text = 9,
            /// <summary>
            /// Pattern "000000" pads to six digits, so 1234 shows as 001234 and leading zeros
            /// survive display.
            /// </summary>
            ZIP = 10,
            /// <summary>
            /// This conditional pattern uses the seven-digit layout for values up to 9999999 and
            /// the bracketed prefix above that. For example, 1234567 shows as 123-4567 and
            /// 1234567890 as (123) 456-7890.
            /// </summary>
            Telephone = 11
        }
        /// <summary>
        /// These codes say which way existing cells move to make room when cells are inserted: down
        /// or right.
        /// </summary>
        public enum InsertShift
        {
            Down = -4121,
            Right = -4161
        }
        /// <summary>
        /// Delete codes differ from the insert codes, for example Up is -4162 while Down is -4121.
        /// A member of one enum cast to int therefore carries a different number from the other's
        /// members.
        /// </summary>
        public enum DeleteShift
        {
            Up = -4162,
            Left = -4159
        }
        /// <summary>
        /// The edge codes form one run from 7 to 12. A member cast to int fits the default indexer
        /// of IBorders; for example, (int)Borders.TopLine asks for index 8.
        /// </summary>
        public enum Borders
        {
            LeftLine = 7,
            TopLine = 8,
            BottomLine = 9,
            RightLine = 10,
            VerticalLine = 11,
            HorizontalLine = 12
        }
        /// <summary>
        /// Style codes mix small positives and large negatives, so a numeric range check cannot
        /// validate an int. Enum.IsDefined(typeof(LineStyle), value) can.
        /// </summary>
        public enum LineStyle
        {
            Continuous = 1,
            Dash = -4115,
            DashDot = 4,
            DashDotDot = 5,
            Dot = -4118,
            Double = -4119,
            LineStyleNone = -4142,
            SlantDashDot = 13
        }
        /// <summary>
        /// Thickness is not ordered by number: Medium is -4138, while HairLine is 1 and Thick is 4.
        /// Compare weights by member, never with &lt; or &gt; on the values.
        /// </summary>
        public enum Weight
        {
            HairLine = 1,
            Thin = 2,
            Medium = -4138,
            Thick = 4
        }
        /// <summary>
        /// Center is -4108 here and in VerticalAlignment, so both Center members become the same
        /// int after a cast, even though the enum types differ.
        /// </summary>
        public enum HorizontalAlignment
        {
            Center = -4108,
            Left = -4131,
            Right = -4152
        }
        /// <summary>
        /// Top (-4160) and Bottom (-4107) do not rise or fall with position on the page, so the
        /// numbers carry no ordering.
        /// </summary>
        public enum VerticalAlignment
        {
            Center = -4108,
            Top = -4160,
            Bottom = -4107
        }
        /// <summary>
        /// This field is public static and not readonly, so any code can replace the array or
        /// change an entry, and every reader sees the change. Enumerable.Contains from the
        /// System.Linq import compares ordinally, so "VLookup" is found but "VLOOKUP" is not.
        /// </summary>
        public static string[] Formulas = new[]
                                              {
                                                  "AccrInt",
                                                  "AccrIntM",
                                                  "Acos",
                                                  "Acosh",
                                                  "AmorDegrc",
                                                  "AmorLinc",
                                                  "And",
                                                  "Application",
                                                  "Asc",
                                                  "Asin",
                                                  "Asinh",
                                                  "Atan2",
                                                  "Atanh",
                                                  "AveDev",
                                                  "Average",
                                                  "AverageIf",
                                                  "AverageIfs",
                                                  "BahtText",
                                                  "BesselI",
                                                  "BesselJ",
                                                  "BesselK",
                                                  "BesselY",
                                                  "BetaDist",
                                                  "BetaInv",
                                                  "Bin2Dec",
                                                  "Bin2Hex",
                                                  "Bin2Oct",
                                                  "BinomDist",
                                                  "Ceiling",
                                                  "ChiDist",
                                                  "ChiInv",
                                                  "ChiTest",
                                                  "Choose",
                                                  "Clean",
                                                  "Combin",
                                                  "Complex",
                                                  "Confidence",
                                                  "Convert",
                                                  "Correl",
                                                  "Cosh",
                                                  "Count",
                                                  "CountA",
                                                  "CountBlank",
                                                  "CountIf",
                                                  "CountIfs",
                                                  "CoupDayBs",
                                                  "CoupDays",
                                                  "CoupDaysNc",
                                                  "CoupNcd",
                                                  "CoupNum",
                                                  "CoupPcd",
                                                  "Covar",
                                                  "Creator",
                                                  "CritBinom",
                                                  "CumIPmt",
                                                  "CumPrinc",
                                                  "DAverage",
                                                  "Days360",
                                                  "Db",
                                                  "Dbcs",
                                                  "DCount",
                                                  "DCountA",
                                                  "Ddb",
                                                  "Dec2Bin",
                                                  "Dec2Hex",
                                                  "Dec2Oct",
                                                  "Degrees",
                                                  "Delta",
                                                  "DevSq",
                                                  "DGet",
                                                  "Disc",
                                                  "DMax",
                                                  "DMin",
                                                  "Dollar",
                                                  "DollarDe",
                                                  "DollarFr",
                                                  "DProduct",
                                                  "DStDev",
                                                  "DStDevP",
                                                  "DSum",
                                                  "Duration",
                                                  "DVar",
                                                  "DVarP",
                                                  "EDate",
                                                  "Effect",
                                                  "EoMonth",
                                                  "Erf",
                                                  "ErfC",
                                                  "Even",
                                                  "ExponDist",
                                                  "Fact",
                                                  "FactDouble",
                                                  "FDist",
                                                  "Find",
                                                  "FindB",
                                                  "FInv",
                                                  "Fisher",
                                                  "FisherInv",
                                                  "Fixed",
                                                  "Floor",
                                                  "Forecast",
                                                  "Frequency",
                                                  "FTest",
                                                  "Fv",
                                                  "FVSchedule",
                                                  "GammaDist",
                                                  "GammaInv",
                                                  "GammaLn",
                                                  "Gcd",
                                                  "GeoMean",
                                                  "GeStep",
                                                  "Growth",
                                                  "HarMean",
                                                  "Hex2Bin",
                                                  "Hex2Dec",
                                                  "Hex2Oct",
                                                  "HLookup",
                                                  "HypGeomDist",
                                                  "IfError",
                                                  "ImAbs",
                                                  "Imaginary",
                                                  "ImArgument",
                                                  "ImConjugate",
                                                  "ImCos",
                                                  "ImDiv",
                                                  "ImExp",
                                                  "ImLn",
                                                  "ImLog10",
                                                  "ImLog2",
                                                  "ImPower",
                                                  "ImProduct",
                                                  "ImReal",
                                                  "ImSin",
                                                  "ImSqrt",
                                                  "ImSub",
                                                  "ImSum",
                                                  "Index",
                                                  "Intercept",
                                                  "IntRate",
                                                  "Ipmt",
                                                  "Irr",
                                                  "IsErr",
                                                  "IsError",
                                                  "IsEven",
                                                  "IsLogical",
                                                  "IsNA",
                                                  "IsNonText",
                                                  "IsNumber",
                                                  "IsOdd",
                                                  "Ispmt",
                                                  "IsText",
                                                  "Kurt",
                                                  "Large",
                                                  "Lcm",
                                                  "LinEst",
                                                  "Ln",
                                                  "Log",
                                                  "Log10",
                                                  "LogEst",
                                                  "LogInv",
                                                  "LogNormDist",
                                                  "Lookup",
                                                  "Match",
                                                  "Max",
                                                  "MDeterm",
                                                  "MDuration",
                                                  "Median",
                                                  "Min",
                                                  "MInverse",
                                                  "MIrr",
                                                  "MMult",
                                                  "Mode",
                                                  "MRound",
                                                  "MultiNomial",
                                                  "NegBinomDist",
                                                  "NetworkDays",
                                                  "Nominal",
                                                  "NormDist",
                                                  "NormInv",
                                                  "NormSDist",
                                                  "NormSInv",
                                                  "NPer",
                                                  "Npv",
                                                  "Oct2Bin",
                                                  "Oct2Dec",
                                                  "Oct2Hex",
                                                  "Odd",
                                                  "OddFPrice",
                                                  "OddFYield",
                                                  "OddLPrice",
                                                  "OddLYield",
                                                  "Or",
                                                  "Parent",
                                                  "Pearson",
                                                  "Percentile",
                                                  "PercentRank",
                                                  "Permut",
                                                  "Phonetic",
                                                  "Pi",
                                                  "Pmt",
                                                  "Poisson",
                                                  "Power",
                                                  "Ppmt",
                                                  "Price",
                                                  "PriceDisc",
                                                  "PriceMat",
                                                  "Prob",
                                                  "Product",
                                                  "Proper",
                                                  "Pv",
                                                  "Quartile",
                                                  "Quotient",
                                                  "Radians",
                                                  "RandBetween",
                                                  "Rank",
                                                  "Rate",
                                                  "Received",
                                                  "Replace",
                                                  "ReplaceB",
                                                  "Rept",
                                                  "Roman",
                                                  "Round",
                                                  "RoundDown",
                                                  "RoundUp",
                                                  "RSq",
                                                  "RTD",
                                                  "Search",
                                                  "SearchB",
                                                  "SeriesSum",
                                                  "Sinh",
                                                  "Skew",
                                                  "Sln",
                                                  "Slope",
                                                  "Small",
                                                  "SqrtPi",
                                                  "Standardize",
                                                  "StDev",
                                                  "StDevP",
                                                  "StEyx",
                                                  "Substitute",
                                                  "Subtotal",
                                                  "Sum",
                                                  "SumIf",
                                                  "SumIfs",
                                                  "SumProduct",
                                                  "SumSq",
                                                  "SumX2MY2",
                                                  "SumX2PY2",
                                                  "SumXMY2",
                                                  "Syd",
                                                  "Tanh",
                                                  "TBillEq",
                                                  "TBillPrice",
                                                  "TBillYield",
                                                  "TDist",
                                                  "Text",
                                                  "TInv",
                                                  "Transpose",
                                                  "Trend",
                                                  "Trim",
                                                  "TrimMean",
                                                  "TTest",
                                                  "USDollar",
                                                  "Var",
                                                  "VarP",
                                                  "Vdb",
                                                  "VLookup",
                                                  "Weekday",
                                                  "WeekNum",
                                                  "Weibull",
                                                  "WorkDay",
                                                  "Xirr",
                                                  "Xnpv",
                                                  "YearFrac",
                                                  "YieldDisc",
                                                  "YieldMat",
                                                  "ZTest"
                                              };
        /// <summary>
        /// This field is also public static and mutable. Its twelve entries are index-aligned with
        /// NumberFormat, for example index 6 (Percent) holds "0.00%". Changing an entry changes
        /// what every later index lookup returns.
        /// </summary>
        public static string[] NumberFormats = new[]
                                                   {
                                                       "General",
                                                       "#,##0.00",
                                                       "#,##0.00$",
                                                       "_($* #,##0.00_);_($* (#,##0.00);_($* ''''-''''??_);_(@_)",
                                                       "[$-FC19]dd mmmm yyyy г.;@",
                                                       "h:mm:ss;@",
                                                       "0.00%",
                                                       "#'''' ''''?/4",
                                                       "0.00E+00",
                                                       "@",
                                                       "000000",
                                                       "[<=9999999]###-####;(###) ###-####"
                                                   };
        /// <summary>
        /// Const values are copied into each compiling caller, so a changed value reaches another
        /// assembly only after that assembly is rebuilt.
        /// </summary>
        public const double CoefRow = 0.0355;
        /// <summary>
        /// CoefCol is kept apart from CoefRow, so the row and column values can change
        /// independently.
        /// </summary>
        public const double CoefCol = 0.1864;
    }
}
