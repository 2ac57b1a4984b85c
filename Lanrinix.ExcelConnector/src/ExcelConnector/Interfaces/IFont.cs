using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Шрифт
	/// </summary>
	[GuidAttribute("D16B0C30-3246-3242-86BD-95C2BC887F4A")]
	public interface IFont
	{
		/// <summary>
		/// Размер шрифта
		/// </summary>
		[DispId(1)]
		Double Size { get;set;}
		/// <summary>
		/// Жирный/Нежирный
		/// </summary>
		[DispId(2)]
		bool Bold { get;set;}
		/// <summary>
		/// Наклонный/Прямой
		/// </summary>
		[DispId(3)]
		bool Italic { get;set;}
		/// <summary>
		/// Подчеркнутый/Неподчеркнутый
		/// </summary>
		[DispId(4)]
		bool Underline { get;set;}
		/// <summary>
		/// Наименование шрифта
		/// </summary>
		[DispId(5)]
		string Name { get;set;}
		/// <summary>
		/// Верхний индекс
		/// </summary>
		[DispId(6)]
		bool Superscript { get;set;}
		/// <summary>
		/// Нижний индекс
		/// </summary>
		[DispId(7)]
		bool Subscript { get;set;}
	}
}
