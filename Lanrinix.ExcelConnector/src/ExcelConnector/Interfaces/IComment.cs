using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Примечание
	/// </summary>
	[GuidAttribute("007C7DB3-7430-3793-A3DF-ED325FDA2710")]
	public interface IComment
	{
		/// <summary>
		/// Видимый/Невидимый
		/// </summary>
		[DispId(1)]
		bool Visible { set;  }
		/// <summary>
		/// Текст коментария
		/// </summary>
		[DispId(2)]
		void Text(string text);
		/// <summary>
		/// Графический объект, установленный для примечания.
		/// </summary>
		[DispId(3)]
		IShape Shape { get; }
	}
}
