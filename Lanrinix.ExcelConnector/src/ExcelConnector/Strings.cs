using System;
using System.Collections.Generic;
using System.Text;

using Lanrinix.ExcelConnector.OO;

namespace Lanrinix.ExcelConnector
{
    internal static class Strings
    {
        /// <summary>
        /// Turns one R or C part into an absolute number: "R" alone gives curPos, "R5" gives 5,
        /// "R[-2]" gives curPos - 2.
        /// </summary>
        static int MakeNum(string str, int curPos)
        {
            // The buffer is as long as the part, so a number of any length fits.
            char[] digits = new char[str.Length];
            if (str.Length == 1)
                return curPos;
            if (str[1] != '[')
            {
                str.CopyTo(1, digits, 0, str.Length - 1);
                // Unused buffer characters stay as '\0' and end up inside the string passed to
                // Convert.ToInt32.
                return Convert.ToInt32(new string(digits));
            }
            else
            {
                // Skips the letter and the opening bracket and drops the closing one: from "R[12]"
                // the copy is "12".
                str.CopyTo(2, digits, 0, str.Length - 3);
                return curPos + Convert.ToInt32(new string(digits));
            }
        }

        /// <summary>
        /// True when pos falls within, or one character after, any match of any name in
        /// Consts.Formulas, so an 'R' inside a function name is not read as a reference.
        /// </summary>
        static bool IsFormula(string input, int pos)
        {
            for (int i = 0; i < Consts.Formulas.Length; i++)
            {
                // Every occurrence of each name is checked.
                for (int p = input.IndexOf(Consts.Formulas[i], StringComparison.CurrentCultureIgnoreCase); p >= 0;
                     p = input.IndexOf(Consts.Formulas[i], p + 1, StringComparison.CurrentCultureIgnoreCase))
                    if (pos >= p && pos <= p + Consts.Formulas[i].Length)
                        return true;
            }
            return false;
        }

        // Функция пытается обработать формулу вида R1C1
        // Проблема состоит в том, что можно использовать выражения вида
        // =Sum(R[1]C1:RC1)
        // Не является ли фрагмент в [] - названием аргумента формулы
        // Пока не нашел описание для функции
        /// <summary>
        /// Конвертация формулы из именования ячеек в стиле R1C1
        /// </summary>
        /// <param name="R1C1">Формула в стиле R1C1</param>
        /// <param name="curRow">Текущая строка ячейки</param>
        /// <param name="curCol">Текущая колонка ячейки</param>
        /// <returns>Строковое отображение формулы ячейки</returns>
        public static string ConvertR1C1(string R1C1, int curRow, int curCol)
        {
            StringBuilder sb = new StringBuilder("");
            StringBuilder row = new StringBuilder("");
            StringBuilder col = new StringBuilder("");
            // В файле адресация строк и колонок начинается с 1
            // В COM взаимодействии адресация начинается с 0
            curRow++;
            curCol++;

            int codeZero = Convert.ToInt32('0');
            int codeNine = Convert.ToInt32('9');

            // Обработать формулу 
            int i = 0;
            // Example at row 5, column 3 (already 1-based): "=R[-1]C" becomes "=C4", and "=R2C1"
            // becomes "=A2".
            while (i < R1C1.Length)
            {
                // Если текущий символ не R - добавить его к формуле (это может быть функция)
                // An 'R' followed by anything but 'C', '[' or a digit is part of a word, such as TRUE.
                if (R1C1[i] != 'R' || Strings.IsFormula(R1C1, i) || i + 1 == R1C1.Length
                    || (R1C1[i + 1] != 'C' && R1C1[i + 1] != '[' && !char.IsDigit(R1C1[i + 1])))
                {
                    sb.Append(R1C1[i]);
                    i++;
                    continue;
                }
                // Выделить строку
                row.Length = 0;
                col.Length = 0;
                // Collects the row part, from 'R' up to the next 'C'; MakeNum later resolves it
                // against the row.
                for (; i < R1C1.Length && R1C1[i] != 'C'; i++)
                {
                    row.Append(R1C1[i]);
                }
                // With no 'C' after it the 'R' starts no reference, and the rest stays as it is.
                if (i == R1C1.Length)
                {
                    sb.Append(row);
                    break;
                }
                // Here R1C1[i] is the 'C'.
                col.Append(R1C1[i]);
                i++;
                // Collects digits, brackets and minus signs after 'C', and stops just past a ']'
                // so the next reference starts cleanly.
                for (; i < R1C1.Length &&
                       (R1C1[i] == '[' || R1C1[i] == ']' || R1C1[i] == '-'
                       || (Convert.ToInt32(R1C1[i]) >= codeZero
                       && Convert.ToInt32(R1C1[i]) <= codeNine)); i++)
                {

                    col.Append(R1C1[i]);
                    if (R1C1[i] == ']')
                    {
                        i++;
                        break;
                    }
                }
                // Рассчитать координаты ячейки
                sb.Append(MakeAddress(MakeNum(row.ToString(), curRow),
                    MakeNum(col.ToString(), curCol)));
            }
            return sb.ToString();
        }

        public static string PathConverter(string file)
        {
            file = file.Replace("\\", "/");
            return "file:///" + file;
        }

        /// <summary>
        /// Замена всех
        /// </summary>
        /// <param name="input">Входная строка</param>
        /// <param name="from">Символ для замены</param>
        /// <param name="to">Символ на который теменяем</param>
        /// <returns>Возвращает замененную строку</returns>
        public static string Replace(string input, char from, char to)
        {
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == from)
                    sb.Append(to);
                else
                    sb.Append(input[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Перевести номер колонки в буквенное выражение
        /// </summary>
        /// <param name="col">Номер колонки ячейки</param>
        /// <returns>Буквенное выражение колонки</returns>
        public static string ParseColumn(int col)
        {
            // Bijective base 26 with no zero digit: 1 gives A, 26 gives Z, 27 gives AA, 52 gives
            // AZ.
            int beforeA = Convert.ToInt32('A') - 1;
            string result = "";
            do
            {
                int remainder = col % 26;
                int quotient = col / 26;
                // A remainder of 0 means Z, so one is borrowed from the higher digit; 52 gives Z
                // with 1 carried, which is A, so AZ.
                if (remainder == 0)
                {
                    remainder = 26;
                    quotient--;
                }
                // At zero or below, the loop still runs once and adds the character just before
                // 'A'.
                result = char.ConvertFromUtf32(beforeA + remainder) + result;
                col = quotient;
            } while (col > 0);
            return result;
        }


        /// <summary>
        /// Преобразовать в адрес ячейки R1C1
        /// </summary>
        /// <param name="row">Номер строки</param>
        /// <param name="col">Номер колонки</param>
        /// <returns>Адрес ячейки</returns>
        public static string MakeAddress(int row, int col)
        {
            // Column letters then row number: (3, 28) gives "AB3".
            return string.Format("{0}{1}", ParseColumn(col), row.ToString());
        }

        /// <summary>
        /// Преобразовать две ячейки в диапазон ячеек
        /// </summary>
        /// <param name="row1">Номер строки начальной ячейки</param>
        /// <param name="col1">Номер колонки начальной ячейки</param>
        /// <param name="row2">Номер строки конечной ячейки</param>
        /// <param name="col2">Номер колонки конечной ячейки</param>
        /// <returns>Адрес ячейки</returns>
        static string MakeAddress(int row1, int col1, int row2, int col2)
        {
            return string.Format("{0}:{1}", MakeAddress(row1, col1), MakeAddress(row2, col2));
        }
    }
}
