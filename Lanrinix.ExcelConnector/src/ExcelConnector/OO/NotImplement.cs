namespace Lanrinix.ExcelConnector.OO
{
	/// <summary>
	/// Utility class for all NotImplemented methods
	/// </summary>
	internal class NotImplement
	{
		/// <summary>
		/// Constructing this object reports the method as not implemented.
		/// </summary>
		public NotImplement(string method)
		{
			Application.NotImplement(method);			
		}
	}
}
