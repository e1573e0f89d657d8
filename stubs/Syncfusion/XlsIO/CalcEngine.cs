// Stands in for the calculation engine behind a Syncfusion XlsIO worksheet: works out arithmetic
// formulas (+ - * / ^, brackets, cell references, SUM, MIN, MAX, ABS, ROUND, AVERAGE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Syncfusion.XlsIO.Implementation
{
    public class CalcEngine
    {
        private readonly WorksheetImpl sheet;
        private string text;
        private int pos, depth;

        public CalcEngine(WorksheetImpl sheet) { this.sheet = sheet; }

        public bool Enabled { get; set; }

        /// <summary>Works out a formula such as "=10*3+A2" and gives the result as text, or an Excel error text.</summary>
        public string ParseAndComputeFormula(string formula)
        {
            try
            {
                return Compute(formula).ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return "#VALUE!";
            }
        }

        /// <summary>The value of a cell's formula, or the value last stored for it when the formula can't be worked out here.</summary>
        public object Evaluate(string formula, object stored)
        {
            try
            {
                return Compute(formula);
            }
            catch (Exception)
            {
                return stored;
            }
        }

        private double Compute(string formula)
        {
            if (depth > 50) throw new InvalidOperationException("Circular reference");
            string savedText = text;
            int savedPos = pos;
            depth++;
            try
            {
                text = (formula ?? string.Empty).Trim().TrimStart('=').Replace(" ", "");
                pos = 0;
                double value = Expression();
                if (pos != text.Length) throw new FormatException("Unexpected '" + text[pos] + "'");
                return value;
            }
            finally
            {
                depth--;
                text = savedText;
                pos = savedPos;
            }
        }

        private bool Take(char c)
        {
            if (pos < text.Length && text[pos] == c) { pos++; return true; }
            return false;
        }

        private double Expression()
        {
            double value = Term();
            while (true)
            {
                if (Take('+')) value += Term();
                else if (Take('-')) value -= Term();
                else return value;
            }
        }

        private double Term()
        {
            double value = Power();
            while (true)
            {
                if (Take('*')) value *= Power();
                else if (Take('/')) value /= Power();
                else return value;
            }
        }

        private double Power()
        {
            double value = Unary();
            return Take('^') ? Math.Pow(value, Power()) : value;
        }

        private double Unary()
        {
            if (Take('-')) return -Unary();
            if (Take('+')) return Unary();
            double value = Primary();
            return Take('%') ? value / 100 : value;
        }

        /// <summary>
        /// Only numbers, brackets, function calls and cell references are read here; quoted text,
        /// comparisons such as "=" or "&lt;" and "&amp;" joining fail as unexpected text, whereas
        /// Syncfusion's engine handles them as Excel does.
        /// </summary>
        private double Primary()
        {
            if (Take('('))
            {
                double value = Expression();
                if (!Take(')')) throw new FormatException("Missing )");
                return value;
            }
            var number = Regex.Match(text.Substring(pos), @"^\d*\.?\d+([eE][-+]?\d+)?");
            if (number.Success)
            {
                pos += number.Length;
                return double.Parse(number.Value, CultureInfo.InvariantCulture);
            }
            var function = Regex.Match(text.Substring(pos), @"^([A-Za-z]+)\(");
            if (function.Success)
            {
                pos += function.Length;
                var args = new List<double>();
                if (!Take(')'))
                {
                    do { args.AddRange(Argument()); } while (Take(','));
                    if (!Take(')')) throw new FormatException("Missing )");
                }
                return Call(function.Groups[1].Value.ToUpperInvariant(), args);
            }
            var values = Reference();
            if (values == null) throw new FormatException("Unexpected text in formula");
            return values.Single();
        }

        private IEnumerable<double> Argument()
        {
            int start = pos;
            var block = Reference();
            if (block != null && (pos == text.Length || text[pos] == ',' || text[pos] == ')')) return block;
            pos = start;
            return new[] { Expression() };
        }

        /// <summary>Reads a cell or block reference at the current position, or gives null when there is none.</summary>
        private IList<double> Reference()
        {
            var m = Regex.Match(text.Substring(pos), @"^\$?[A-Za-z]{1,3}\$?\d+(:\$?[A-Za-z]{1,3}\$?\d+)?(?![A-Za-z0-9(])");
            if (!m.Success) return null;
            pos += m.Length;
            var a = RangeImpl.ParseAddress(m.Value);
            var list = new List<double>();
            for (int r = a[0]; r <= a[2]; r++)
                for (int c = a[1]; c <= a[3]; c++)
                    list.Add(CellNumber(r, c, a[0] == a[2] && a[1] == a[3]));
            return list;
        }

        private double CellNumber(int row, int col, bool single)
        {
            var cell = sheet.GetCell(row, col, false);
            if (cell == null) return 0;
            object value = cell.Formula != null ? Compute(cell.Formula) : cell.Value;
            switch (value)
            {
                case null: return 0;
                case double d: return d;
                case DateTime dt: return dt.ToOADate();
                case bool b: return b ? 1 : 0;
            }
            if (double.TryParse(Convert.ToString(value), NumberStyles.Float, CultureInfo.CurrentCulture, out double parsed)) return parsed;
            if (single) throw new FormatException("Text in a number formula");
            return 0;
        }

        /// <summary>
        /// Only these six functions are known; any other name throws, so ParseAndComputeFormula
        /// gives "#VALUE!" for it and Evaluate falls back to the stored value. Syncfusion's engine
        /// covers the wide Excel function library, such as IF and COUNT.
        /// </summary>
        private static double Call(string name, List<double> args)
        {
            switch (name)
            {
                case "SUM": return args.Sum();
                case "MIN": return args.Count == 0 ? 0 : args.Min();
                case "MAX": return args.Count == 0 ? 0 : args.Max();
                case "AVERAGE": return args.Average();
                case "ABS": return Math.Abs(args[0]);
                case "ROUND": return Math.Round(args[0], (int)(args.Count > 1 ? args[1] : 0), MidpointRounding.AwayFromZero);
                default: throw new NotSupportedException("Function " + name);
            }
        }
    }
}
