using System.Runtime.InteropServices;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.Interfaces
{
	/// <summary>
	/// Объект, отображающий набор символов в объекте
	/// </summary>
    [GuidAttribute("EA6AA791-2635-316E-87C8-78561CD2D075")]
    public interface ICharacters
    {
        /// <summary>
        /// Шрифт символа
        /// </summary>
        [DispId(1)]
        IFont Font { get; }
    }
}
