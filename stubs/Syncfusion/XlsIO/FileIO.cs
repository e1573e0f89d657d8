// Stands in for Syncfusion XlsIO's file reading and writing: .xlsx through ClosedXML, .csv as plain text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO.Implementation
{
    internal static class FileIO
    {
        public static void ReadCsv(Stream stream, WorksheetImpl sheet)
        {
            string text = new StreamReader(stream, Encoding.UTF8, true).ReadToEnd();
            int row = 1, col = 1, i = 0;
            var field = new StringBuilder();
            bool quoted = false, any = false;
            while (i <= text.Length)
            {
                char ch = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else field.Append(ch);
                }
                else if (ch == '"') { quoted = true; any = true; }
                else if (ch == ',' || ch == '\n')
                {
                    if (field.Length > 0)
                    {
                        string s = field.ToString();
                        sheet.GetCell(row, col, true).Value = double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) && !any ? (object)d : s;
                    }
                    field.Clear();
                    any = false;
                    if (ch == ',') col++;
                    else { row++; col = 1; }
                }
                else if (ch != '\r') field.Append(ch);
                i++;
            }
        }

        public static void WriteCsv(Stream stream, WorksheetImpl sheet)
        {
            var used = sheet.UsedRange;
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            for (int r = 1; r <= used.LastRow; r++)
            {
                var fields = new List<string>();
                for (int c = 1; c <= used.LastColumn; c++)
                {
                    string s = used[r, c].DisplayText;
                    fields.Add(s.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s);
                }
                writer.Write(string.Join(",", fields) + "\r\n");
            }
            writer.Flush();
        }

        public static void ReadXlsx(Stream stream, WorkbookImpl book)
        {
            using (var xl = new XLWorkbook(stream))
            {
                var lists = new List<(DataValidationImpl, string)>();
                foreach (var ws in xl.Worksheets)
                {
                    var sheet = (WorksheetImpl)book.Worksheets.Create(ws.Name);
                    // Both hidden and very hidden sheets come in as Hidden in this stub, while
                    // XlsIO keeps a very hidden sheet as StrongHidden.
                    sheet.Visibility = ws.Visibility == XLWorksheetVisibility.Visible ? WorksheetVisibility.Visible : WorksheetVisibility.Hidden;
                    foreach (var xc in ws.CellsUsed(XLCellsUsedOptions.All))
                    {
                        var cell = sheet.GetCell(xc.Address.RowNumber, xc.Address.ColumnNumber, true);
                        ReadCell(xc, cell);
                        if (cell.IsEmpty) sheet.Cells.Remove(WorksheetImpl.Key(xc.Address.RowNumber, xc.Address.ColumnNumber));
                    }
                    // Only column widths are carried over here; XlsIO also loads row heights,
                    // merged cells and other sheet settings, and this stub does not read them.
                    foreach (var column in ws.ColumnsUsed())
                        sheet.ColumnWidths[column.ColumnNumber()] = column.Width;
                    foreach (var dv in ws.DataValidations)
                    {
                        var v = new DataValidationImpl
                        {
                            AllowType = Map(dv.AllowedValues),
                            CompareOperator = Map(dv.Operator),
                            FirstFormula = dv.MinValue,
                            SecondFormula = string.IsNullOrEmpty(dv.MaxValue) ? null : dv.MaxValue,
                            ShowErrorBox = dv.ShowErrorMessage,
                            ErrorStyle = dv.ErrorStyle == XLErrorStyle.Stop ? ExcelErrorStyle.Stop : dv.ErrorStyle == XLErrorStyle.Warning ? ExcelErrorStyle.Warning : ExcelErrorStyle.Info,
                            ErrorBoxTitle = dv.ErrorTitle,
                            ErrorBoxText = dv.ErrorMessage,
                            ShowPromptBox = dv.ShowInputMessage,
                            IsPromptBoxVisible = dv.ShowInputMessage,
                            PromptBoxTitle = dv.InputTitle,
                            PromptBoxText = dv.InputMessage,
                        };
                        if (v.AllowType == ExcelDataType.User) lists.Add((v, dv.MinValue));
                        foreach (var range in dv.Ranges)
                        {
                            var a = range.RangeAddress;
                            sheet.Validations.Insert(0, new ValidationRule
                            {
                                Row = a.FirstAddress.RowNumber, Column = a.FirstAddress.ColumnNumber,
                                LastRow = a.LastAddress.RowNumber, LastColumn = a.LastAddress.ColumnNumber, Validation = v
                            });
                        }
                    }
                }
                // List sources may name sheets that come later in the file, so they are joined up last.
                foreach (var (v, source) in lists) ReadListSource(book, v, source ?? string.Empty);
            }
        }

        /// <summary>
        /// This stub reads only a cell's value or formula, number format, solid fill colour, font
        /// colour, bold, horizontal alignment and comment text, while XlsIO loads the cell's full
        /// style, including fonts and borders.
        /// </summary>
        private static void ReadCell(IXLCell xc, Cell cell)
        {
            if (xc.HasFormula) cell.Formula = "=" + xc.FormulaA1;
            object value = xc.HasFormula ? xc.CachedValue : null;
            if (value is IConvertible && !(value is string || value is DateTime || value is bool)) value = Convert.ToDouble(value);
            if (!xc.HasFormula && !xc.IsEmpty())
            {
                switch (xc.DataType)
                {
                    case XLDataType.Number: value = xc.GetDouble(); break;
                    case XLDataType.DateTime: value = xc.GetDateTime(); break;
                    case XLDataType.Boolean: value = xc.GetBoolean(); break;
                    case XLDataType.TimeSpan: value = xc.GetTimeSpan().TotalDays; break;
                    default: value = xc.GetString(); break;
                }
            }
            cell.Value = value is string s && s.Length == 0 ? null : value;
            var style = xc.Style;
            if (style.NumberFormat.NumberFormatId != 0 || !string.IsNullOrEmpty(style.NumberFormat.Format))
            {
                string format = string.IsNullOrEmpty(style.NumberFormat.Format) ? BuiltInFormat(style.NumberFormat.NumberFormatId) : style.NumberFormat.Format;
                if (format != null && format != "General") cell.NumberFormat = format;
            }
            if (style.Fill.PatternType != XLFillPatternValues.None && style.Fill.BackgroundColor.ColorType == XLColorType.Color)
            {
                cell.Fill = style.Fill.BackgroundColor.Color;
                cell.Pattern = ExcelPattern.Solid;
            }
            if (style.Font.FontColor.ColorType == XLColorType.Color && style.Font.FontColor.Color.ToArgb() != Color.Black.ToArgb())
                cell.FontColor = style.Font.FontColor.Color;
            cell.Bold = style.Font.Bold;
            cell.HAlign = style.Alignment.Horizontal == XLAlignmentHorizontalValues.Center ? ExcelHAlign.HAlignCenter
                : style.Alignment.Horizontal == XLAlignmentHorizontalValues.Left ? ExcelHAlign.HAlignLeft
                : style.Alignment.Horizontal == XLAlignmentHorizontalValues.Right ? ExcelHAlign.HAlignRight : ExcelHAlign.HAlignGeneral;
            if (xc.HasComment) cell.Comment = xc.Comment.Text;
        }

        private static string BuiltInFormat(int id)
        {
            switch (id)
            {
                case 1: return "0";
                case 2: return "0.00";
                case 3: return "#,##0";
                case 4: return "#,##0.00";
                case 14: return "dd-mm-yyyy";
                case 22: return "dd-mm-yyyy hh:mm";
                default: return null;
            }
        }

        private static void ReadListSource(WorkbookImpl book, DataValidationImpl v, string source)
        {
            source = source.TrimStart('=');
            if (source.StartsWith("\""))
            {
                v.ListOfValues = source.Trim('"').Split(',');
                return;
            }
            int bang = source.LastIndexOf('!');
            var sheet = bang > 0 ? book.Worksheets[source.Substring(0, bang).Trim('\'')] : null;
            if (sheet == null) return;
            var a = RangeImpl.ParseAddress(source);
            v.DataRange = sheet.Range[a[0], a[1], a[2], a[3]];
        }

        private static ExcelDataType Map(XLAllowedValues allowed)
        {
            switch (allowed)
            {
                case XLAllowedValues.WholeNumber: return ExcelDataType.Integer;
                case XLAllowedValues.Decimal: return ExcelDataType.Decimal;
                case XLAllowedValues.List: return ExcelDataType.User;
                case XLAllowedValues.Date: return ExcelDataType.Date;
                case XLAllowedValues.Time: return ExcelDataType.Time;
                case XLAllowedValues.TextLength: return ExcelDataType.TextLength;
                case XLAllowedValues.Custom: return ExcelDataType.Formula;
                default: return ExcelDataType.Any;
            }
        }

        private static XLAllowedValues Map(ExcelDataType type)
        {
            switch (type)
            {
                case ExcelDataType.Integer: return XLAllowedValues.WholeNumber;
                case ExcelDataType.Decimal: return XLAllowedValues.Decimal;
                case ExcelDataType.User: return XLAllowedValues.List;
                case ExcelDataType.Date: return XLAllowedValues.Date;
                case ExcelDataType.Time: return XLAllowedValues.Time;
                case ExcelDataType.TextLength: return XLAllowedValues.TextLength;
                case ExcelDataType.Formula: return XLAllowedValues.Custom;
                default: return XLAllowedValues.AnyValue;
            }
        }

        private static readonly (ExcelDataValidationComparisonOperator, XLOperator)[] Operators =
        {
            (ExcelDataValidationComparisonOperator.Between, XLOperator.Between),
            (ExcelDataValidationComparisonOperator.NotBetween, XLOperator.NotBetween),
            (ExcelDataValidationComparisonOperator.Equal, XLOperator.EqualTo),
            (ExcelDataValidationComparisonOperator.NotEqual, XLOperator.NotEqualTo),
            (ExcelDataValidationComparisonOperator.Greater, XLOperator.GreaterThan),
            (ExcelDataValidationComparisonOperator.Less, XLOperator.LessThan),
            (ExcelDataValidationComparisonOperator.GreaterOrEqual, XLOperator.EqualOrGreaterThan),
            (ExcelDataValidationComparisonOperator.LessOrEqual, XLOperator.EqualOrLessThan),
        };

        private static ExcelDataValidationComparisonOperator Map(XLOperator op) => Operators.First(o => o.Item2 == op).Item1;
        private static XLOperator Map(ExcelDataValidationComparisonOperator op) => Operators.First(o => o.Item1 == op).Item2;

        public static void WriteXlsx(Stream stream, WorkbookImpl book)
        {
            using (var xl = new XLWorkbook())
            {
                foreach (WorksheetImpl sheet in book.Worksheets)
                {
                    var ws = xl.Worksheets.Add(sheet.Name);
                    // StrongHidden is saved as plain hidden here, unlike XlsIO, which saves such a
                    // sheet as very hidden.
                    ws.Visibility = sheet.Visibility == WorksheetVisibility.Visible ? XLWorksheetVisibility.Visible : XLWorksheetVisibility.Hidden;
                    // Cells below the last row with content hold only a look (the screens format whole grid
                    // columns); they are not written, so a reader finds no rows there.
                    int lastRow = sheet.UsedRange.LastRow;
                    foreach (var pair in sheet.Cells.Where(c => WorksheetImpl.RowOf(c.Key) <= lastRow))
                        WriteCell(ws.Cell(WorksheetImpl.RowOf(pair.Key), WorksheetImpl.ColumnOf(pair.Key)), pair.Value);
                    foreach (var width in sheet.ColumnWidths)
                        ws.Column(width.Key).Width = width.Value;
                }
                if (xl.Worksheets.Count == 0) xl.Worksheets.Add("Sheet1");
                if (xl.Worksheets.All(w => w.Visibility != XLWorksheetVisibility.Visible)) xl.Worksheet(1).Visibility = XLWorksheetVisibility.Visible;
                foreach (WorksheetImpl sheet in book.Worksheets)
                {
                    var ws = xl.Worksheet(sheet.Name);
                    // Oldest first, so that where rules overlap the newest one is written last and wins.
                    foreach (var rule in Enumerable.Reverse(sheet.Validations))
                        WriteValidation(ws.Range(rule.Row, rule.Column, rule.LastRow, rule.LastColumn).SetDataValidation(), rule.Validation);
                }
                xl.SaveAs(stream);
            }
        }

        /// <summary>
        /// Only the same few style settings that ReadCell reads are written back, so other
        /// formatting that XlsIO would save is lost in this stub.
        /// </summary>
        private static void WriteCell(IXLCell xc, Cell cell)
        {
            if (cell.Formula != null)
                xc.FormulaA1 = cell.Formula.Substring(1);
            else if (cell.Value is string s)
            {
                xc.SetValue(s);
                xc.DataType = XLDataType.Text;
            }
            else if (cell.Value is double d) xc.SetValue(d);
            else if (cell.Value is DateTime dt) xc.SetValue(dt);
            else if (cell.Value is bool b) xc.SetValue(b);
            if (cell.NumberFormat != null) xc.Style.NumberFormat.Format = cell.NumberFormat;
            if (cell.Fill != null && cell.Pattern != ExcelPattern.None)
            {
                xc.Style.Fill.PatternType = XLFillPatternValues.Solid;
                xc.Style.Fill.BackgroundColor = XLColor.FromColor(cell.Fill.Value);
            }
            if (cell.FontColor != null) xc.Style.Font.FontColor = XLColor.FromColor(cell.FontColor.Value);
            if (cell.Bold) xc.Style.Font.Bold = true;
            if (cell.HAlign != ExcelHAlign.HAlignGeneral)
                xc.Style.Alignment.Horizontal = cell.HAlign == ExcelHAlign.HAlignCenter ? XLAlignmentHorizontalValues.Center
                    : cell.HAlign == ExcelHAlign.HAlignLeft ? XLAlignmentHorizontalValues.Left : XLAlignmentHorizontalValues.Right;
            if (cell.Comment != null) xc.Comment.AddText(cell.Comment);
        }

        private static void WriteValidation(IXLDataValidation dv, DataValidationImpl v)
        {
            dv.AllowedValues = Map(v.AllowType);
            dv.IgnoreBlanks = true;
            if (v.AllowType == ExcelDataType.User)
            {
                dv.InCellDropdown = true;
                var source = v.DataRange;
                dv.MinValue = source != null
                    ? "'" + source.Worksheet.Name + "'!$" + RangeImpl.ColumnName(source.Column) + "$" + source.Row + ":$" + RangeImpl.ColumnName(source.LastColumn) + "$" + Math.Max(source.Row, source.LastRow)
                    : "\"" + string.Join(",", v.ListOfValues ?? new string[0]) + "\"";
            }
            else if (v.AllowType != ExcelDataType.Any)
            {
                dv.Operator = Map(v.CompareOperator);
                dv.MinValue = Bound(v.FirstFormula, v.AllowType);
                if (v.SecondFormula != null) dv.MaxValue = Bound(v.SecondFormula, v.AllowType);
            }
            dv.ShowErrorMessage = v.ShowErrorBox;
            dv.ErrorStyle = v.ErrorStyle == ExcelErrorStyle.Stop ? XLErrorStyle.Stop : v.ErrorStyle == ExcelErrorStyle.Warning ? XLErrorStyle.Warning : XLErrorStyle.Information;
            dv.ErrorTitle = v.ErrorBoxTitle ?? string.Empty;
            dv.ErrorMessage = v.ErrorBoxText ?? string.Empty;
            dv.ShowInputMessage = v.ShowPromptBox || v.IsPromptBoxVisible;
            dv.InputTitle = v.PromptBoxTitle ?? string.Empty;
            dv.InputMessage = v.PromptBoxText ?? string.Empty;
        }

        /// <summary>A bound in the form a file keeps it: numbers with a point, dates as day numbers.</summary>
        private static string Bound(string text, ExcelDataType type)
        {
            text = text?.TrimStart('=') ?? "0";
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double d)) return d.ToString("R", CultureInfo.InvariantCulture);
            if (type == ExcelDataType.Date && DateTime.TryParse(text, out DateTime dt)) return dt.ToOADate().ToString(CultureInfo.InvariantCulture);
            return text;
        }
    }
}
