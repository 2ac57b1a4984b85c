using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("NorvoZa")]
[assembly: AssemblyProductAttribute("Lanrinix ExcelCOnnector")]
[assembly: AssemblyDescriptionAttribute("Lanrinix ExcelConnector provides remote controlling for Microcrosft Excel 200x, Xios or OpenOffice. It is part of Lanrinix Libraries.\r\nIt is used in Contoso products and applications built by Contoso engineers. \r\nIt contains set of classes, which correspond to Excel classes, but it is faster, easier and usually cross-platform. \r\nLanrinix ExcelConnector uses in Web applications and therefore it can be run on Microsoft IIS. Applications, which usesLanrinix ExcelConnector, run faster on Microsoft server, because Excel does not run to create spreadsheet in each web request. ")]
[assembly: ComVisibleAttribute(false)]
[assembly: AssemblyVersionAttribute("1.0.0.6120")]
[assembly: AssemblyFileVersionAttribute("5.6.1_20161130")]

//
// Номер версии сборки состоит из следующих четырех значений:
//
//		Основной номер версии
//		Дополнительный номер версии
//		Номер сборки
//		Редакция
//
