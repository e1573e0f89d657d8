// Stands in for Syncfusion XlsIO's cell ranges, cell styles, comments and data validation.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public interface IRange
    {
        IWorksheet Worksheet { get; }
        int Row { get; }
        int Column { get; }
        int LastRow { get; }
        int LastColumn { get; }
        IRange[] Rows { get; }
        IRange[] Columns { get; }
        IRange[] Cells { get; }
        IRange this[int row, int column] { get; }
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }
        IRange this[string address] { get; }
        string Value { get; set; }
        string DisplayText { get; }
        string NumberFormat { get; set; }
        bool IsBlank { get; }
        IStyle CellStyle { get; set; }
        ICommentShape Comment { get; }
        ICommentShape AddComment();
        IDataValidation DataValidation { get; }
        void Clear();
        void Clear(ExcelClearOptions option);
        void AutofitColumns();
        void AutofitRows();
    }

    public interface IExtendedFormat
    {
        Color Color { get; set; }
        ExcelPattern FillPattern { get; set; }
        ExcelHAlign HorizontalAlignment { get; set; }
        IFont Font { get; }
    }

    public interface IStyle : IExtendedFormat
    {
    }

    public interface IFont
    {
        ExcelKnownColors Color { get; set; }
    }

    public interface ITextBox
    {
        string Text { get; set; }
    }

    public interface IShape
    {
        void Remove();
    }

    public interface ITextBoxShape : ITextBox, IShape
    {
    }

    public interface IComment : ITextBoxShape
    {
    }

    public interface ICommentShape : IComment
    {
    }

    public interface IDataValidation
    {
        ExcelDataType AllowType { get; set; }
        IRange DataRange { get; set; }
        string FirstFormula { get; set; }
        ExcelDataValidationComparisonOperator CompareOperator { get; set; }
        ExcelErrorStyle ErrorStyle { get; set; }
        string ErrorBoxTitle { get; set; }
        string ErrorBoxText { get; set; }
        bool ShowErrorBox { get; set; }
        bool ShowPromptBox { get; set; }
        bool IsPromptBoxVisible { get; set; }
    }
}

namespace Syncfusion.XlsIO.Implementation
{
    public class RangeImpl : IRange
    {
        public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

        private readonly WorksheetImpl sheet;

        public RangeImpl(WorksheetImpl sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row; Column = column; LastRow = lastRow; LastColumn = lastColumn;
        }

        public IWorksheet Worksheet => sheet;
        public int Row { get; }
        public int Column { get; }
        public int LastRow { get; }
        public int LastColumn { get; }

        public IRange[] Rows => Enumerable.Range(Row, Math.Max(0, LastRow - Row + 1)).Select(r => (IRange)new RangeImpl(sheet, r, Column, r, LastColumn)).ToArray();
        public IRange[] Columns => Enumerable.Range(Column, Math.Max(0, LastColumn - Column + 1)).Select(c => (IRange)new RangeImpl(sheet, Row, c, LastRow, c)).ToArray();
        public IRange[] Cells => Addresses().Select(a => (IRange)new RangeImpl(sheet, a.Row, a.Col, a.Row, a.Col)).ToArray();

        public IRange this[int row, int column] => new RangeImpl(sheet, row, column, row, column);
        public IRange this[int row, int column, int lastRow, int lastColumn] => new RangeImpl(sheet, row, column, lastRow, lastColumn);

        public IRange this[string address]
        {
            get
            {
                var a = ParseAddress(address);
                return new RangeImpl(sheet, a[0], a[1], a[2], a[3]);
            }
        }

        private IEnumerable<(int Row, int Col)> Addresses()
        {
            for (int r = Row; r <= LastRow; r++)
                for (int c = Column; c <= LastColumn; c++)
                    yield return (r, c);
        }

        /// <summary>The cells of this range that exist in the sheet.</summary>
        private IEnumerable<KeyValuePair<long, Cell>> Existing()
        {
            if ((long)(LastRow - Row + 1) * (LastColumn - Column + 1) <= sheet.Cells.Count)
                return Addresses().Select(a => WorksheetImpl.Key(a.Row, a.Col)).Where(sheet.Cells.ContainsKey)
                    .Select(k => new KeyValuePair<long, Cell>(k, sheet.Cells[k])).ToList();
            return sheet.Cells.Where(p =>
            {
                int r = WorksheetImpl.RowOf(p.Key), c = WorksheetImpl.ColumnOf(p.Key);
                return r >= Row && r <= LastRow && c >= Column && c <= LastColumn;
            }).ToList();
        }

        private Cell First => sheet.GetCell(Row, Column, false);

        private void SetEach(Action<Cell> set)
        {
            foreach (var (r, c) in Addresses()) set(sheet.GetCell(r, c, true));
        }

        /// <summary>Stores a value (and formula) in every cell and reports each change to the sheet's listeners.</summary>
        private void Store(object value, string formula)
        {
            sheet.Changed();
            foreach (var (r, c) in Addresses())
            {
                var cell = sheet.GetCell(r, c, value != null || formula != null);
                if (cell == null) continue;
                object old = cell.Formula ?? cell.Value;
                cell.Value = value;
                cell.Formula = formula;
                sheet.RaiseCellValueChanged(new RangeImpl(sheet, r, c, r, c), old, formula ?? value);
            }
        }

        public string Value
        {
            get => First?.Formula ?? CellText.ToText(First?.Value);
            set
            {
                if (string.IsNullOrEmpty(value)) Store(null, null);
                else if (value.StartsWith("=") && value.Length > 1) Store(null, value);
                else if (Regex.IsMatch(value, @"^\s*[-+]?[0-9.]") && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)) Store(number, null);
                else Store(value, null);
            }
        }

        public string DisplayText
        {
            get
            {
                var cell = First;
                if (cell == null) return string.Empty;
                object value = cell.Formula != null ? sheet.CalcEngine.Evaluate(cell.Formula, cell.Value) : cell.Value;
                return CellText.Format(value, cell.NumberFormat);
            }
        }

        public string NumberFormat
        {
            get => First?.NumberFormat ?? "General";
            set => SetEach(c => c.NumberFormat = "General".Equals(value) ? null : value);
        }

        public bool IsBlank => Existing().All(p => p.Value.Formula == null && (p.Value.Value == null || "".Equals(p.Value.Value)));

        public IStyle CellStyle
        {
            get => new StyleImpl(this);
            set => ((StyleImpl)value).CopyTo(this);
        }

        public ICommentShape Comment => First?.Comment != null ? new CommentImpl(sheet, Row, Column) : null;

        public ICommentShape AddComment()
        {
            var cell = sheet.GetCell(Row, Column, true);
            cell.Comment = cell.Comment ?? string.Empty;
            return new CommentImpl(sheet, Row, Column);
        }

        public IDataValidation DataValidation
        {
            get
            {
                var rule = sheet.Validations.FirstOrDefault(v => v.Row == Row && v.Column == Column && v.LastRow == LastRow && v.LastColumn == LastColumn);
                if (rule == null)
                {
                    rule = new ValidationRule { Row = Row, Column = Column, LastRow = LastRow, LastColumn = LastColumn, Validation = new DataValidationImpl() };
                    // The newest rule comes first, so it wins over older rules that cover the same cells.
                    sheet.Validations.Insert(0, rule);
                }
                return rule.Validation;
            }
        }

        public void Clear() => Clear(ExcelClearOptions.ClearAll);

        public void Clear(ExcelClearOptions option)
        {
            sheet.Changed();
            if (option == ExcelClearOptions.ClearAll || option == ExcelClearOptions.ClearDataValidations)
                sheet.Validations.RemoveAll(v => v.Row <= LastRow && v.LastRow >= Row && v.Column <= LastColumn && v.LastColumn >= Column);
            foreach (var pair in Existing())
            {
                var cell = pair.Value;
                if (option == ExcelClearOptions.ClearAll || option == ExcelClearOptions.ClearContent)
                {
                    object old = cell.Formula ?? cell.Value;
                    cell.Value = null; cell.Formula = null;
                    int r = WorksheetImpl.RowOf(pair.Key), c = WorksheetImpl.ColumnOf(pair.Key);
                    sheet.RaiseCellValueChanged(new RangeImpl(sheet, r, c, r, c), old, null);
                }
                if (option == ExcelClearOptions.ClearAll || option == ExcelClearOptions.ClearFormat)
                {
                    cell.NumberFormat = null; cell.Fill = null; cell.Pattern = ExcelPattern.None; cell.FontColor = null; cell.Bold = false; cell.HAlign = ExcelHAlign.HAlignGeneral;
                }
                if (option == ExcelClearOptions.ClearAll || option == ExcelClearOptions.ClearComment)
                    cell.Comment = null;
                if (cell.IsEmpty) sheet.Cells.Remove(pair.Key);
            }
        }

        /// <summary>Grid rows keep one line of text, so there is no row height to fit.</summary>
        public void AutofitRows()
        {
        }

        /// <summary>Widens each column to its longest shown text (in characters, as Excel measures widths).</summary>
        public void AutofitColumns()
        {
            for (int c = Column; c <= LastColumn; c++)
            {
                int longest = 0;
                for (int r = Row; r <= LastRow; r++)
                    longest = Math.Max(longest, this[r, c].DisplayText.Length);
                // The width here is the character count of the longest shown text plus two, and
                // never less than 8.43, while XlsIO measures the text in the cell's font.
                sheet.ColumnWidths[c] = Math.Max(8.43, longest + 2);
            }
        }

        public static string ColumnName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>Reads "A1", "A1:C9", "$A$1:$A$9" or "Sheet!A1:A9" into row, column, last row, last column.</summary>
        public static int[] ParseAddress(string address)
        {
            if (address.Contains("!")) address = address.Substring(address.LastIndexOf('!') + 1);
            var parts = address.Replace("$", "").Split(':');
            var first = ParseCell(parts[0]);
            var last = parts.Length > 1 ? ParseCell(parts[1]) : first;
            return new[] { first[0], first[1], last[0], last[1] };
        }

        private static int[] ParseCell(string text)
        {
            var m = Regex.Match(text.Trim().ToUpperInvariant(), "^([A-Z]*)([0-9]*)$");
            if (!m.Success) throw new ArgumentException("Not a cell address: " + text);
            int col = 0;
            foreach (char ch in m.Groups[1].Value) col = col * 26 + ch - 'A' + 1;
            return new[] { m.Groups[2].Value.Length > 0 ? int.Parse(m.Groups[2].Value) : 1, col == 0 ? 1 : col };
        }
    }

    /// <summary>Turns stored values into text, with an Excel number format when there is one.</summary>
    public static class CellText
    {
        public static string ToText(object value)
        {
            switch (value)
            {
                case null: return string.Empty;
                case double d: return d.ToString(CultureInfo.CurrentCulture);
                case DateTime dt: return dt.TimeOfDay == TimeSpan.Zero ? dt.ToShortDateString() : dt.ToString(CultureInfo.CurrentCulture);
                case bool b: return b ? "TRUE" : "FALSE";
                default: return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        public static string Format(object value, string numberFormat)
        {
            if (string.IsNullOrEmpty(numberFormat) || value is string || value == null) return ToText(value);
            string format = numberFormat.Split(';')[0].Replace("\\", "").Replace("\"", "");
            try
            {
                if (value is DateTime dt) return dt.ToString(DateFormat(format), CultureInfo.CurrentCulture);
                if (value is double d)
                    return IsDateFormat(format) ? DateTime.FromOADate(d).ToString(DateFormat(format), CultureInfo.CurrentCulture) : d.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
            }
            return ToText(value);
        }

        public static bool IsDateFormat(string format) => Regex.IsMatch(format.ToLowerInvariant(), "[dy]|mmm");

        /// <summary>Excel writes months as m and minutes as m after an hour; .NET wants M for months.</summary>
        private static string DateFormat(string format) =>
            Regex.Replace(format, "(?<![hH]:?)m+", m => m.Value.ToUpperInvariant()).Replace("AM/PM", "tt");
    }

    public class StyleImpl : IStyle, IFont
    {
        private readonly RangeImpl range;
        private readonly WorksheetImpl sheet;

        public StyleImpl(RangeImpl range) { this.range = range; sheet = (WorksheetImpl)range.Worksheet; }

        private Cell First => sheet.GetCell(range.Row, range.Column, false);

        /// <summary>Gives every cell of the target the look of this style's first cell.</summary>
        public void CopyTo(RangeImpl target)
        {
            // Only fill, pattern, font colour, bold, alignment and number format are copied in
            // this stub, while XlsIO copies a cell's whole style.
            var from = First ?? new Cell();
            new StyleImpl(target).SetEach(c =>
            {
                c.Fill = from.Fill; c.Pattern = from.Pattern; c.FontColor = from.FontColor; c.Bold = from.Bold; c.HAlign = from.HAlign; c.NumberFormat = from.NumberFormat;
            });
        }

        private void SetEach(Action<Cell> set)
        {
            for (int r = range.Row; r <= range.LastRow; r++)
                for (int c = range.Column; c <= range.LastColumn; c++)
                    set(sheet.GetCell(r, c, true));
        }

        public Color Color
        {
            get => First?.Fill ?? Color.White;
            set => SetEach(c => { c.Fill = value; if (c.Pattern == ExcelPattern.None) c.Pattern = ExcelPattern.Solid; });
        }

        public ExcelPattern FillPattern { get => First?.Pattern ?? ExcelPattern.None; set => SetEach(c => c.Pattern = value); }
        public ExcelHAlign HorizontalAlignment { get => First?.HAlign ?? ExcelHAlign.HAlignGeneral; set => SetEach(c => c.HAlign = value); }
        public IFont Font => this;

        ExcelKnownColors IFont.Color
        {
            // This stub reads back every font colour except white as Black, so a cell set to Red
            // reports Black, while XlsIO returns the colour that was set.
            get => (First?.FontColor ?? Color.Black).ToArgb() == Color.White.ToArgb() ? ExcelKnownColors.White : ExcelKnownColors.Black;
            set => SetEach(c => c.FontColor = KnownColor(value));
        }


        public static Color KnownColor(ExcelKnownColors color)
        {
            switch (color)
            {
                case ExcelKnownColors.White: return Color.White;
                case ExcelKnownColors.Red: return Color.Red;
                case ExcelKnownColors.Green: return Color.Green;
                case ExcelKnownColors.Blue: return Color.Blue;
                default: return Color.Black;
            }
        }
    }

    public class CommentImpl : ICommentShape
    {
        private readonly WorksheetImpl sheet;
        private readonly int row, column;

        public CommentImpl(WorksheetImpl sheet, int row, int column) { this.sheet = sheet; this.row = row; this.column = column; }

        public string Text
        {
            get => sheet.GetCell(row, column, false)?.Comment;
            set => sheet.GetCell(row, column, true).Comment = value ?? string.Empty;
        }

        public void Remove()
        {
            var cell = sheet.GetCell(row, column, false);
            if (cell == null) return;
            cell.Comment = null;
            if (cell.IsEmpty) sheet.Cells.Remove(WorksheetImpl.Key(row, column));
        }
    }

    public class DataValidationImpl : IDataValidation
    {
        public ExcelDataType AllowType { get; set; }
        public IRange DataRange { get; set; }
        public string[] ListOfValues { get; set; }
        public string FirstFormula { get; set; }
        public string SecondFormula { get; set; }
        public ExcelDataValidationComparisonOperator CompareOperator { get; set; }
        public ExcelErrorStyle ErrorStyle { get; set; }
        public string ErrorBoxTitle { get; set; }
        public string ErrorBoxText { get; set; }
        public bool ShowErrorBox { get; set; } = true;
        public bool ShowPromptBox { get; set; }
        public bool IsPromptBoxVisible { get; set; }
        public string PromptBoxTitle { get; set; }
        public string PromptBoxText { get; set; }

        /// <summary>The values a list validation offers.</summary>
        public IList<string> Choices()
        {
            if (AllowType != ExcelDataType.User) return new string[0];
            if (ListOfValues != null) return ListOfValues;
            return DataRange?.Cells.Select(c => c.DisplayText).Where(t => t.Length > 0).ToList() ?? (IList<string>)new string[0];
        }

        /// <summary>Whether text may be typed into a cell under this rule; blank is always allowed.</summary>
        public bool Accepts(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            switch (AllowType)
            {
                case ExcelDataType.User:
                    return Choices().Count == 0 || Choices().Contains(text, StringComparer.OrdinalIgnoreCase);
                case ExcelDataType.Decimal:
                case ExcelDataType.Integer:
                    return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double d)
                        && (AllowType == ExcelDataType.Decimal || d == Math.Floor(d)) && Compare(d, Bound(FirstFormula), Bound(SecondFormula));
                case ExcelDataType.Date:
                    return DateTime.TryParse(text, out DateTime dt) && Compare(dt.ToOADate(), DateBound(FirstFormula), DateBound(SecondFormula));
                default:
                    return true;
            }
        }

        private static double? Bound(string text) =>
            double.TryParse(text?.TrimStart('='), NumberStyles.Float, CultureInfo.CurrentCulture, out double d) ? d : (double?)null;

        private static double? DateBound(string text) =>
            DateTime.TryParse(text?.TrimStart('='), out DateTime dt) ? dt.ToOADate() : Bound(text);

        private bool Compare(double value, double? first, double? second)
        {
            if (first == null) return true;
            double a = first.Value, b = second ?? a;
            switch (CompareOperator)
            {
                case ExcelDataValidationComparisonOperator.Between: return value >= a && value <= b;
                case ExcelDataValidationComparisonOperator.NotBetween: return value < a || value > b;
                case ExcelDataValidationComparisonOperator.Equal: return value == a;
                case ExcelDataValidationComparisonOperator.NotEqual: return value != a;
                case ExcelDataValidationComparisonOperator.Greater: return value > a;
                case ExcelDataValidationComparisonOperator.Less: return value < a;
                case ExcelDataValidationComparisonOperator.LessOrEqual: return value <= a;
                default: return value >= a;
            }
        }
    }
}
