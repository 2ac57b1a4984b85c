namespace Lanrinix.ExcelConnector.OO
{
	using Utils;
	using Interfaces;
	
	internal class Shape : AbstractObjectClass, IShape
	{
		/// <summary>
		/// Not read or written by the members shown.
		/// </summary>
		Comment comment = null;
		public Shape(object obj) : base(obj)
		{
		}

		/// Служит для вставки текста в элемент Shape
		public ITextFrame TextFrame
		{
			get
			{
				Application.NotImplement("TextFrame");
				return new TextFrame(null);
			}
		}
	}
}
