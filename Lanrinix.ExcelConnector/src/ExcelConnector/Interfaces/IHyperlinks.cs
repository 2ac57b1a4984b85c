using System.Runtime.InteropServices;


namespace Lanrinix.ExcelConnector.Interfaces
{
    /// <summary>
    /// Ссылки на другие документы и сайты
    /// </summary>
    [GuidAttribute("4645650C-F137-3972-B2A4-C0B42F01F111")]
    public interface IHyperlinks
    {
        /// <summary>
        /// Добавление гиперссылки на заданный документ
        /// </summary>
        /// <param name="anchor">Ячейка, к которой прикрепляется объект Hyperlink</param>
        /// <param name="address">Путь к документу или адрес сайта</param>
        /// <param name="subAddress">Положение внутри документа</param>
        [DispId(1)]
        void Add(IRange anchor
            , string address
            , string subAddress);
    }
}
