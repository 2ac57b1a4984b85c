using System.Runtime.InteropServices;

namespace Lanrinix.WordConnector
{
	/// <summary>
	/// Word constants passed unchanged through late-bound calls, so the values must match what
	/// Word expects.
	/// </summary>
	[ComVisibleAttribute(false)]
	public static class Consts
	{
		/// <summary>
		/// What Range.GoToNext and Selection.Goto move to.
		/// </summary>
		public enum WdGoToItem
		{
			wdGoToBookmark = -1,
			wdGoToSection = 0,
			wdGoToPage = 1,
			wdGoToTable = 2,
			wdGoToLine = 3
		}

		/// <summary>
		/// Views of a document window.
		/// </summary>
		public enum WdViewType
		{
			wdPrintView = 3,
			wdMasterView = 5
		}

		/// <summary>
		/// Units for moving the selection.
		/// </summary>
		public enum WdUnits
		{
			wdStory = 6
		}
	}
}
