using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    /// <summary>
    /// Именованные объекты на рабочем листе
    /// </summary>
    [GuidAttribute("76CCFF41-E4CC-4cd0-9FEE-AF4E218FA25E")]
    public interface INames
    {
        /// <summary>
        /// Создает новый объект Name для рабочего листа.
        /// </summary>
        /// <param name="name">Имя нового объекта Name. </param>
        /// <param name="range">Ссылка на RefersTo.</param>
        [DispId(1)]
        void Add(string name, IRange range);
    }
}
