/*
 * Part of the Excel stand-in: works out a cell formula from the sheet's cells. It reads numbers,
 * texts in quotes, TRUE/FALSE, cell references in A1 ($A$1, A1:B3) or R1C1 (R1C1, R[-1]C, RC[2])
 * notation, the operators + - * / ^ & and the functions SUM, AVERAGE, MIN, MAX, COUNT, ROUND and
 * ABS, with ',' between arguments as Excel does in en-US. A formula that does not parse is refused
 * with a COMException; an error while working it out gives Excel's error value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Stubs.Excel
{
    public class FormulaEngine
    {
        public const int ErrorDiv0 = -2146826281, ErrorValue = -2146826273, ErrorName = -2146826259;
        private readonly Worksheet sheet;
        private readonly int row, column;
        private string text;
        private int pos;
        private bool r1c1;
        private List<int[]> areas;

        public FormulaEngine(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        private sealed class Failure : Exception
        {
            public readonly int Code;
            public Failure(int code) { Code = code; }
        }

        private sealed class Area
        {
            public int R1, C1, R2, C2;
        }

        /// <summary>Refuses a formula that parses in neither notation.</summary>
        public static void Check(string formula, int row, int column)
        {
            foreach (bool notation in new[] { true, false })
            {
                var engine = new FormulaEngine(null, row, column);
                if (engine.Parse(formula, notation)) return;
            }
            throw new COMException("Application-defined or object-defined error");
        }

        private bool Parse(string formula, bool notation)
        {
            Start(formula, notation);
            try
            {
                Expression(false);
                Skip();
                return pos == text.Length;
            }
            catch (FormatException) { return false; }
        }

        public object Evaluate(string formula, bool notation)
        {
            Start(formula, notation);
            try
            {
                var value = Scalar(Expression(true));
                Skip();
                if (pos != text.Length) return ErrorName;
                return value ?? 0.0;
            }
            catch (Failure f) { return f.Code; }
            catch (FormatException) { return ErrorName; }
        }

        /// <summary>The cell areas the formula refers to, as {row1, col1, row2, col2}.</summary>
        public List<int[]> Areas(string formula, bool notation)
        {
            areas = new List<int[]>();
            Parse(formula, notation);
            return areas;
        }

        private void Start(string formula, bool notation)
        {
            text = formula.StartsWith("=") ? formula.Substring(1) : formula;
            pos = 0;
            r1c1 = notation;
        }

        private void Skip()
        {
            while (pos < text.Length && text[pos] == ' ') pos++;
        }

        private bool Take(char ch)
        {
            Skip();
            if (pos < text.Length && text[pos] == ch) { pos++; return true; }
            return false;
        }

        private object Expression(bool run)
        {
            var left = Additive(run);
            while (Take('&'))
            {
                var right = Additive(run);
                if (run) left = Text(left) + Text(right);
            }
            return left;
        }

        private object Additive(bool run)
        {
            var left = Term(run);
            while (true)
            {
                if (Take('+')) { var r = Term(run); if (run) left = Number(left) + Number(r); }
                else if (Take('-')) { var r = Term(run); if (run) left = Number(left) - Number(r); }
                else return left;
            }
        }

        private object Term(bool run)
        {
            var left = Power(run);
            while (true)
            {
                if (Take('*')) { var r = Power(run); if (run) left = Number(left) * Number(r); }
                else if (Take('/'))
                {
                    var r = Power(run);
                    if (run)
                    {
                        double d = Number(r);
                        if (d == 0) throw new Failure(ErrorDiv0);
                        left = Number(left) / d;
                    }
                }
                else return left;
            }
        }

        private object Power(bool run)
        {
            var left = Unary(run);
            while (Take('^'))
            {
                var r = Unary(run);
                if (run) left = Math.Pow(Number(left), Number(r));
            }
            return left;
        }

        private object Unary(bool run)
        {
            if (Take('-')) { var v = Unary(run); return run ? (object)(-Number(v)) : null; }
            if (Take('+')) return Unary(run);
            return Primary(run);
        }

        private object Primary(bool run)
        {
            Skip();
            if (pos >= text.Length) throw new FormatException();
            char ch = text[pos];
            if (ch == '(')
            {
                pos++;
                var value = Expression(run);
                if (!Take(')')) throw new FormatException();
                return value;
            }
            if (ch == '"')
            {
                // The first quote after the opening one ends the text here, so a string with
                // Excel's doubled quote inside it ("a""b") leaves text unread and the formula is
                // refused, while Excel reads the doubled quote as one quote mark.
                int end = text.IndexOf('"', pos + 1);
                if (end < 0) throw new FormatException();
                var s = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return s;
            }
            // Only digits and points are read, so a number with an exponent such as 1E5 leaves
            // text unread and the formula is refused, though Excel accepts it.
            if (char.IsDigit(ch) || ch == '.')
            {
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                double d;
                if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) throw new FormatException();
                return d;
            }
            var reference = Reference();
            if (reference != null)
            {
                if (Take(':'))
                {
                    var end = Reference();
                    if (end == null) throw new FormatException();
                    reference = new Area { R1 = Math.Min(reference.R1, end.R1), C1 = Math.Min(reference.C1, end.C1), R2 = Math.Max(reference.R2, end.R2), C2 = Math.Max(reference.C2, end.C2) };
                }
                if (areas != null) areas.Add(new[] { reference.R1, reference.C1, reference.R2, reference.C2 });
                return reference;
            }
            if (char.IsLetter(ch))
            {
                int start = pos;
                while (pos < text.Length && char.IsLetterOrDigit(text[pos])) pos++;
                string name = text.Substring(start, pos - start).ToUpperInvariant();
                if (name == "TRUE") return true;
                if (name == "FALSE") return false;
                if (!Take('(')) throw new FormatException();
                var args = new List<object>();
                if (!Take(')'))
                {
                    do args.Add(Expression(run)); while (Take(','));
                    if (!Take(')')) throw new FormatException();
                }
                return run ? Call(name, args) : null;
            }
            throw new FormatException();
        }

        /// <summary>Reads a cell reference at the position, or leaves the position and gives null.</summary>
        private Area Reference()
        {
            int start = pos;
            int r, c;
            bool found = r1c1 ? ReadR1C1(out r, out c) : ReadA1(out r, out c);
            if (!found || (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '(')))
            {
                pos = start;
                return null;
            }
            return new Area { R1 = r, C1 = c, R2 = r, C2 = c };
        }

        private bool ReadA1(out int r, out int c)
        {
            r = c = 0;
            int start = pos;
            if (pos < text.Length && text[pos] == '$') pos++;
            int letters = pos;
            while (pos < text.Length && char.IsLetter(text[pos])) pos++;
            // Column letters stop at two here, so a reference such as ABC1 is not read as a cell
            // and the formula is refused, while Excel takes up to three letters, through column
            // XFD.
            if (pos == letters || pos - letters > 2) return false;
            c = Addresses.ColumnNumber(text.Substring(letters, pos - letters));
            if (pos < text.Length && text[pos] == '$') pos++;
            int digits = pos;
            while (pos < text.Length && char.IsDigit(text[pos])) pos++;
            if (pos == digits || c == 0) return false;
            r = int.Parse(text.Substring(digits, pos - digits), CultureInfo.InvariantCulture);
            return r >= 1 && start < pos;
        }

        private bool ReadR1C1(out int r, out int c)
        {
            r = c = 0;
            if (pos >= text.Length || char.ToUpperInvariant(text[pos]) != 'R') return false;
            pos++;
            r = ReadOffset(row);
            if (pos >= text.Length || char.ToUpperInvariant(text[pos]) != 'C') return false;
            pos++;
            c = ReadOffset(column);
            return r >= 1 && c >= 1;
        }

        private int ReadOffset(int here)
        {
            if (pos < text.Length && text[pos] == '[')
            {
                int end = text.IndexOf(']', pos);
                if (end < 0) throw new FormatException();
                int offset = int.Parse(text.Substring(pos + 1, end - pos - 1), CultureInfo.InvariantCulture);
                pos = end + 1;
                return here + offset;
            }
            int start = pos;
            while (pos < text.Length && char.IsDigit(text[pos])) pos++;
            return pos == start ? here : int.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
        }

        private IEnumerable<object> Values(object value)
        {
            var area = value as Area;
            if (area == null) { yield return value; yield break; }
            for (int r = area.R1; r <= area.R2; r++)
                for (int c = area.C1; c <= area.C2; c++)
                {
                    var cell = sheet.Find(r, c);
                    // A range that covers the formula's own cell just skips that cell here, and a
                    // reference to the cell alone gives #VALUE! in Scalar, while Excel reports a
                    // circular reference instead.
                    if (cell != null && (cell.Row != row || cell.Column != column)) yield return cell.Value;
                }
        }

        private object Scalar(object value)
        {
            var area = value as Area;
            if (area == null) return value;
            if (area.R1 != area.R2 || area.C1 != area.C2) throw new Failure(ErrorValue);
            if (area.R1 == row && area.C1 == column) throw new Failure(ErrorValue);
            return sheet.Find(area.R1, area.C1)?.Value;
        }

        private double Number(object value)
        {
            value = Scalar(value);
            if (value == null) return 0;
            if (value is double d) return d;
            if (value is bool b) return b ? 1 : 0;
            if (value is int code) throw new Failure(code);
            double parsed;
            if (value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)) return parsed;
            throw new Failure(ErrorValue);
        }

        private string Text(object value)
        {
            value = Scalar(value);
            if (value is int code) throw new Failure(code);
            if (value is double d) return d.ToString(CultureInfo.InvariantCulture);
            if (value is bool b) return b ? "TRUE" : "FALSE";
            return value as string ?? "";
        }

        private object Call(string name, List<object> args)
        {
            // Only strings and empty cells are dropped. A TRUE or FALSE in a referenced cell
            // therefore counts as 1 or 0 in SUM, AVERAGE, MIN and MAX here, while Excel ignores
            // logical values in references. A number typed as text directly in the arguments is
            // dropped here too, while Excel converts it.
            var numbers = new Func<IEnumerable<double>>(() => args.SelectMany(Values).Where(v => !(v is string) && v != null).Select(Number));
            switch (name)
            {
                case "SUM": return numbers().Sum();
                case "AVERAGE":
                    var all = numbers().ToList();
                    if (all.Count == 0) throw new Failure(ErrorDiv0);
                    return all.Average();
                case "MIN": return numbers().DefaultIfEmpty(0).Min();
                case "MAX": return numbers().DefaultIfEmpty(0).Max();
                case "COUNT": return (double)args.SelectMany(Values).Count(v => v is double);
                case "ABS": return Math.Abs(Number(args.Single()));
                case "ROUND":
                    if (args.Count != 2) throw new Failure(ErrorValue);
                    double digits = Number(args[1]), factor = Math.Pow(10, digits);
                    return Math.Round(Number(args[0]) * factor, MidpointRounding.AwayFromZero) / factor;
                default: throw new Failure(ErrorName);
            }
        }
    }
}
