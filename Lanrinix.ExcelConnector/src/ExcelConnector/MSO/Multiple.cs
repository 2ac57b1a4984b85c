using System;

namespace Lanrinix.ExcelConnector.MSO
{
	using Utils;
	using Interfaces;
	using System.Reflection;
	
	/// <summary>
	/// Класс определяющий Объект Outline
	/// </summary>
	internal class Outline : AbstractObjectClass, IOutline
	{
		/// <summary>
		/// Wraps the Excel Outline object and sets its properties by late binding.
		/// </summary>
		public Outline(object obj) : base(obj)
		{
		}

		/// <value>
		/// Если свойству датому значение True, то Excel стилизует новую
		/// организацию, основываясь на содержимом ваших данных. Excel будет утверждать существующую
		/// организацию на листе, если этому свойству будет дано значение False, и будет использовать существующую организацию
		/// для указания стиля на новую или перепроверить существующую организацию. Стиль предложенной Excel структуры включает
		/// с новыми цветами строки и столбца группы.
		/// </value>
		public bool AutomaticStyles
		{
			set
			{
				DynamicLink.Invoke(Object, "AutomaticStyles", BindingFlags.SetProperty, value);
			}
		}
	}

	/// <summary>
	/// Представляет границы указанного объекта. Объект Border используется всеми объектами Borders, включая
	/// объекты Range, Row, Column, Global и Style. Коллекция Borders юзают всеми объектами, которым возможно обрамление. Они
	/// имеют четыре элемента: Borders (1), Borders (2), Borders (3), и Borders (4). Переменная xlDiagonalDown и xlDiagonalUp
	/// три элемента коллекции Borders. (XlDiagonalUp можно использовать только для элементов orders (5) и Borders (6))
	/// </summary>
	internal class Borders : AbstractObjectClass, IBorders
	{
		public Borders(object obj) : base (obj)
		{
		}

		/// <summary>
		/// Возвращает объект, представляющий отдельную границу для указанного объекта края. Только для каждого чтения.
		/// </summary>
		/// <param name="index">Индекс границы</param>
		/// <returns>Borders</returns>
		public IBorders this[int index]
		{
			get
			{
				// The single border gets its own wrapper, so this one keeps the collection.
				return new Borders(DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, index));
			}
		}

		/// <summary>
		/// Позволяет задать тип линии для границы, переменные могут принимать следующие значения:
		/// XlLineStyle(xlContinuous, xlNone, xlDash, xlDashDot, xlDashDotDot, xlDot, xlDouble, xlSlantDashDot)
		/// </summary>
		/// <value>
		/// Параметр пожет принимать одну из след. переменных XlLineStyle
		/// </value>
		public int LineStyle
		{
			set
			{
				// Values are passed straight to Excel without checking, so they must be
				// XlLineStyle values.
				DynamicLink.Invoke(Object, "LineStyle", BindingFlags.SetProperty, value);
			}
		}

		/// <summary>
		/// Позволяет задать толщину линии границ, переменные могут принимать следующие значения:
		/// XlBorderWeight(xlHairline, xlMedium, xlThick, xlThin)
		/// </summary>
		/// <value>
		/// Параметр пожет принимать одну из след. переменных XlBorderWeight
		/// </value>
		public int Weight
		{
			set
			{
				// Must be an XlBorderWeight value; it is not checked here.
				DynamicLink.Invoke(Object, "Weight", BindingFlags.SetProperty, value);
			}
		}

		/// <summary>
		/// Позволяет задать цвет границы, переменные могут принимать на диапазон 0..56
		/// </summary>
		/// <value>
		/// Индекс цвета
		/// </value>
		public int ColorIndex
		{
			set
			{
				// Passed straight through to Excel; the summary gives the range as 0..56.
				DynamicLink.Invoke(Object, "ColorIndex", BindingFlags.SetProperty, value);
			}
		}
	}
}
