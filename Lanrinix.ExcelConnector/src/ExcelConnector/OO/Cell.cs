using System;

using Lanrinix.Utils;

namespace Lanrinix.ExcelConnector.OO
{
    /// <summary>
    /// Ячейка рабочего листа
    /// </summary>
    internal class Cell
    {
        private int column;
        private int row;

        private object cell;
        private object workSheet;

        /// <summary>
        /// Leaves row, column and cell unset; only the sheet is kept.
        /// </summary>
        private Cell(object obj)
        {
            workSheet = obj;
        }

        /// <summary>
        /// Создать новый экземпляр класса <see cref="Cell"/>
        /// </summary>
        /// <param name="obj">Рабочий лист</param>
        /// <param name="row">Строка ячейки</param>
        /// <param name="col">Колонка ячейки</param>
        public Cell(object obj, int row, int col)
        {
            workSheet = obj;
            // Callers pass 1-based row and column, while getCellByPosition takes 0-based column
            // then row, so both are shifted down by one here.
            this.row = row - 1;
            column = col - 1;
            // Arguments go column first, then row, as getCellByPosition expects.
            cell = DynamicLink.Invoke(workSheet, "getCellByPosition",
                        System.Reflection.BindingFlags.InvokeMethod,
                        new object[] { column, this.row });
        }

        /// <summary>
        /// Объект .Net для OpenOffice
        /// </summary>
        public object Object
        {
            get
            {
                return cell;
            }
        }

        /// <summary>
        /// Номер строки ячейки
        /// </summary>
        public int Row
        {
            get { return row; }

            set { row = value; }
        }

        /// <summary>
        /// Номер колонки ячейки
        /// </summary>
        public int Col
        {
            get { return column; }

            set { column = value; }
        }

        /// <summary>
        /// Задать формулу R1C1
        /// </summary>
        public string FormulaR1C1
        {
            set
            {
                // ConvertR1C1 adds one back to the 0-based row and column, so relative references
                // are resolved from the 1-based cell position.
                string s = Strings.ConvertR1C1(value, row, column);
                // Для русского OpenOffice остается проблема - 
                // нужно использовать разделитель запятая в формулах 
                // на английском ставить точку с запятой
                s = Strings.Replace(s, ',', ';');
                // If the formula is rejected with semicolons, it is retried once with every
                // semicolon turned into a dot; a second failure propagates to the caller.
                try
                {
                    DynamicLink.Invoke(cell, "setFormula",
                    System.Reflection.BindingFlags.InvokeMethod,
                    new object[] { s });
                }
                catch (Exception)
                {

                    DynamicLink.Invoke(cell, "setFormula",
                    System.Reflection.BindingFlags.InvokeMethod,
                    new object[] { Strings.Replace(s, ';', '.') });
                }
            }
        }
    }
}
