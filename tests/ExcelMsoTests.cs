using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.ExcelConnector.MSO;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanrinix.Tests
{
    public class ExcelMsoTests
    {
        public ExcelMsoTests() { ComActivation.Install(); }

        [Fact]
        public void WritesAndReadsCells()
        {
            var app = new Application();
            var book = app.WorkBooks.Add();
            var sheet = book.WorkSheets[1];
            sheet.Cells[1, 1].Value = 2;
            sheet.Cells[2, 1].Value = 3;
            sheet.Cells[3, 1].FormulaR1C1 = "=SUM(R[-2]C:R[-1]C)";
            Assert.Equal(5.0, sheet.Cells[3, 1].Value);
            Assert.Equal("Sheet1", sheet.Name);
        }
    }
}
