/*
 * COM contract for a text frame; AutoSize can be set but never read.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("E12CE646-DF2B-3341-AB93-F5EC22674BE2")]
    public interface ITextFrame
    {
        [DispId(1)]
        bool AutoSize { set; }
    }
}
