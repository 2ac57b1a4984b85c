using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector
{
	/// <summary>
	/// Shared constants for the spreadsheet wrappers. Enum values are the numeric codes passed
	/// unchanged through late-bound calls, so they must match what the automation host expects.
	/// </summary>
	[ComVisibleAttribute(false)]
	public static class Consts
	{
		/// <summary>
		/// Number of pixels in one row
		/// </summary>
		public const double CoefRow = 0.0355;

		/// <summary>
		/// Number of pixels in one column
		/// </summary>
		public const double CoefCol = 0.1864;

		/// <summary>
		/// Excel worksheet function names kept as a single list. Order carries no meaning here, but
		/// entries must keep Excel's exact spelling.
		/// </summary>
		public static string[] Formulas = {
			"AccrInt", "AccrIntM", "Acos", "Acosh", "AmorDegrc", "AmorLinc", "And", "Application", 
			"Asc", "Asin", "Asinh", "Atan2", "Atanh", "AveDev", 
			"Average", "AverageIf", "AverageIfs", "BahtText", "BesselI", "BesselJ", "BesselK", "BesselY",
			"BetaDist", "BetaInv", "Bin2Dec", "Bin2Hex", "Bin2Oct", "BinomDist", "Ceiling", 
			"ChiDist", "ChiInv", "ChiTest", "Choose", "Clean", "Combin", "Complex", "Confidence", "Convert", "Correl", "Cosh", 
			"Count", "CountA", "CountBlank", "CountIf", "CountIfs", "CoupDayBs", "CoupDays", "CoupDaysNc", "CoupNcd", "CoupNum", 
			"CoupPcd", "Covar", "Creator", "CritBinom", "CumIPmt", "CumPrinc", "DAverage", "Days360", "Db", "Dbcs", "DCount", 
			"DCountA", "Ddb", "Dec2Bin", "Dec2Hex", "Dec2Oct", "Degrees", "Delta", "DevSq", "DGet", "Disc", "DMax", "DMin", 
			"Dollar", "DollarDe", "DollarFr", "DProduct", "DStDev", "DStDevP", "DSum", "Duration", "DVar", "DVarP", "EDate", 
			"Effect", "EoMonth", "Erf", "ErfC", "Even", "ExponDist", "Fact", "FactDouble", "FDist", "Find", "FindB", "FInv", 
			"Fisher", "FisherInv", "Fixed", "Floor", "Forecast", "Frequency", "FTest", "Fv", "FVSchedule", "GammaDist", "GammaInv", 
			"GammaLn", "Gcd", "GeoMean", "GeStep", "Growth", "HarMean", "Hex2Bin", "Hex2Dec", "Hex2Oct", "HLookup", 
			"HypGeomDist", "IfError", "ImAbs", "Imaginary", "ImArgument", "ImConjugate", "ImCos", "ImDiv", "ImExp", "ImLn", "ImLog10", "ImLog2", 
			"ImPower", "ImProduct", "ImReal", "ImSin", "ImSqrt", "ImSub", "ImSum", 
			"Index", "Intercept", "IntRate", "Ipmt", "Irr", "IsErr", "IsError", "IsEven", "IsLogical", "IsNA", 
			"IsNonText", "IsNumber", "IsOdd", "Ispmt", "IsText", "Kurt", "Large", "Lcm", "LinEst", "Ln", "Log", "Log10", 
			"LogEst", "LogInv", "LogNormDist", "Lookup", "Match", "Max", "MDeterm", "MDuration", "Median", "Min", "MInverse", 
			"MIrr", "MMult", "Mode", "MRound", "MultiNomial", "NegBinomDist", "NetworkDays", "Nominal", "NormDist", "NormInv", 
			"NormSDist", "NormSInv", "NPer", "Npv", "Oct2Bin", "Oct2Dec", "Oct2Hex", "Odd", "OddFPrice", "OddFYield", "OddLPrice", 
			"OddLYield", "Or", "Parent", "Pearson", "Percentile", "PercentRank", "Permut", "Phonetic", "Pi", "Pmt", 
			"Poisson", "Power", "Ppmt", "Price", "PriceDisc", "PriceMat", "Prob", "Product", "Proper", "Pv", "Quartile", 
			"Quotient", "Radians", "RandBetween", "Rank", "Rate", "Received", "Replace", "ReplaceB", "Rept", "Roman", "Round", 
			"RoundDown", "RoundUp", "RSq", "RTD", "Search", "SearchB", "SeriesSum", "Sinh", "Skew", "Sln", "Slope", "Small", 
			"SqrtPi", "Standardize", "StDev", "StDevP", "StEyx", "Substitute", "Subtotal", "Sum", "SumIf", "SumIfs", "SumProduct", "SumSq", "SumX2MY2", 
			"SumX2PY2", "SumXMY2", "Syd", "Tanh", "TBillEq", "TBillPrice", "TBillYield", "TDist", "Text", "TInv", "Transpose", "Trend", 
			"Trim", "TrimMean", "TTest", "USDollar", "Var", "VarP", "Vdb", "VLookup", "Weekday", "WeekNum", "Weibull", "WorkDay", 
			"Xirr", "Xnpv", "YearFrac", "YieldDisc", "YieldMat", "ZTest"
		};

		/// <summary>
		/// Format strings indexed by the NumberFormat enum:
		/// NumberFormats[(int)NumberFormat.Percent] is "0.00%". Adding or reordering an entry here
		/// means changing the enum to match.
		/// </summary>
		public static string[] NumberFormats =
            {
                "General",
                "#,##0.00",
                "#,##0.00$",
                "_($* #,##0.00_);_($* (#,##0.00);_($* \'-\'??_);_(@_)",
                "[$-FC19]dd mmmm yyyy г.;@",
                "h:mm:ss;@",
                "0.00%",
                "#\' \'?/4",
                "0.00E+00",
                "@",
                "000000",
                "[<=9999999]###-####;(###) ###-####"
            };

		/// <summary>
		/// Automatic and none colour codes. None shares -4142 with LineStyle.LineStyleNone.
		/// </summary>
		public enum ColorIndex
		{
			Auto = -4105,//Автоматический цвет
			None = -4142//Отсутствует
		}
		/// <summary>
		/// Border indexes accepted by IBorders' indexer.
		/// </summary>
		public enum Borders
		{ 
			LeftLine = 7,//Левая граница
			TopLine = 8,//Верхняя граница
			BottomLine = 9,//Нижняя граница
			RightLine = 10,//Правая граница
			VerticalLine = 11,//Вертикальные границы диапазона
			HorizontalLine = 12//Горизонтальные границы диапазона
		}
		/// <summary>
		/// Medium is -4138, not 3, so weights are codes rather than an ordered scale; don't compare
		/// them numerically.
		/// </summary>
		public enum Weight
		{
			HairLine = 1,//Очень тонкая линия
			Thin = 2,//Тонкая линия
			Medium = -4138,//Линия средней толщины
			Thick = 4//Толстая линия
		}
		/// <summary>
		/// Shift direction for deleting cells.
		/// </summary>
		public enum DeleteShift
		{
			Up = -4162,//Со сдвигом вверх
			Left = -4159//Со сдвигом влево
		}
		/// <summary>
		/// Shift direction for inserting cells.
		/// </summary>
		public enum InsertShift
		{
			Down = -4121,//Со сдвигом вниз
			Right = -4161//Со сдвигом вправо
		}
		/// <summary>
		/// Mixes small positive codes with negative ones, so values can't be treated as a range.
		/// </summary>
		public enum LineStyle
		{
			Continuous = 1,//Сплошная линия
			Dash = -4115,//Штриховая линия
			DashDot = 4,//Короткая штриховая линия, чередующаяся с одной точкой
			DashDotDot = 5,//Короткая штриховая линия, чередующаяся с двумя точками
			Dot = -4118,//Линия из точек
			Double = -4119,//Двойная линия
			LineStyleNone = -4142,//Линия отсутствует
			SlantDashDot = 13//Линия, наклоненная на угол, состоит из длинных штриховых линий, чередующихся с одной точкой
		}
		/// <summary>
		/// Each value is the index of its string in NumberFormats; the trailing comments repeat
		/// those strings.
		/// </summary>
		public enum NumberFormat
		{
			General = 0,//"General"
			Number = 1,//"#,##0.00"
			Money = 2,//"#,##0.00$"
			Financial = 3,//"_($* #,##0.00_);_($* (#,##0.00);_($* '-'??_);_(@_)"
			Date = 4,//"[$-FC19]dd mmmm yyyy г.;@"
			Time = 5,//"h:mm:ss;@"
			Percent = 6,//"0.00%"
			Fractional = 7,//"#' '?/4"
			Exponential = 8,//"0.00E+00"
			Text = 9,//"@"
			ZIP = 10,//"000000"
			Telephone = 11//"[<=9999999]###-####;(###) ###-####"
		}
		/// <summary>
		/// Center has the same code in both alignment enums.
		/// </summary>
		public enum HorizontalAlignment
		{
			Center = -4108,//По центру
			Left = -4131,//По левому краю
			Right = -4152//По правому краю
		}
		public enum VerticalAlignment
		{
			Center = -4108,//По центру
			Top = -4160,//По верхнему краю
			Bottom = -4107//по нижнему краю
		}
	}
}
