using ExcelDataReader;
using ExcelDataUtility.Interface;
using ExcelNumberFormat;
using log4net;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Utility;

namespace ExcelDataUtility
{
    /// <summary>
    /// Reads an .xls or .xlsx workbook (the format is told by the content, not the extension) into
    /// a DataSet with one table per sheet, named by the sheet. With useHeaderRow the first row gives
    /// the column names (a blank one keeps the name Column1, Column2...; a repeated one gets _1,
    /// _2...), else the columns are Column1, Column2... and the first row is data. Blank cells are
    /// DBNull and blank rows above the last value are kept, because callers find header rows at fixed positions. A file
    /// that is no workbook throws with the message "Invalid file signature.", which the bank
    /// statement screens look for.
    /// </summary>
    public class ExcelDataHelper : IExcelDataHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cells keep the type they are stored with: text, double, DateTime or bool.
        /// </summary>
        public DataSet ReadExcelData(string filePath, bool useHeaderRow)
        {
            return Read(filePath, useHeaderRow, false, false);
        }

        /// <summary>
        /// Cells come as the text that the sheet shows (its number and date formats applied in
        /// the current culture), as the CSV export of the same report gives them.
        /// </summary>
        public DataSet ReadExcelDataV1(string filePath, bool useHeaderRow)
        {
            return Read(filePath, useHeaderRow, true, false);
        }

        /// <summary>
        /// As V1, with every text trimmed and a cell of spaces taken as blank, so that the header
        /// and footer rows of bank statements match on exact text.
        /// </summary>
        public DataSet ReadExcelDataV2(string filePath, bool useHeaderRow)
        {
            return Read(filePath, useHeaderRow, true, true);
        }

        private static DataSet Read(string filePath, bool useHeaderRow, bool asText, bool trim)
        {
            try
            {
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    var dataSet = new DataSet();
                    do
                    {
                        dataSet.Tables.Add(ReadTable(reader, useHeaderRow, i => CellValue(reader, i, asText, trim)));
                    }
                    while (reader.NextResult());
                    return dataSet;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reading excel file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        internal static DataTable ReadTable(IExcelDataReader reader, bool useHeaderRow, Func<int, object> cell)
        {
            var table = new DataTable(reader.Name);
            var isFirstRow = true;
            while (reader.Read())
            {
                while (table.Columns.Count < reader.FieldCount)
                {
                    table.Columns.Add(null, typeof(object));
                }
                var values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = cell(i);
                }
                if (isFirstRow && useHeaderRow)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        var name = values[i].ToString();
                        if (string.IsNullOrWhiteSpace(name))
                        {
                            continue;
                        }
                        var uniqueName = name;
                        for (int n = 1; table.Columns.Contains(uniqueName); n++)
                        {
                            uniqueName = name + "_" + n;
                        }
                        table.Columns[i].ColumnName = uniqueName;
                    }
                }
                else
                {
                    table.Rows.Add(values);
                }
                isFirstRow = false;
            }
            // Rows below the last value hold formatting only (the screens format their empty rows
            // ahead); they are no data.
            while (table.Rows.Count > 0 && table.Rows[table.Rows.Count - 1].ItemArray.All(v => v == DBNull.Value))
            {
                table.Rows.RemoveAt(table.Rows.Count - 1);
            }
            return table;
        }

        internal static object CellValue(IExcelDataReader reader, int index, bool asText, bool trim)
        {
            var value = reader.GetValue(index);
            // Excel shows its built-in short date (14) and date with time (22) in the machine's own date
            // order, which the screens read back with the same culture.
            var builtIn = value is DateTime && asText ? reader.GetNumberFormatIndex(index) : -1;
            if (builtIn == 14 || builtIn == 22)
            {
                value = ((DateTime)value).ToString(builtIn == 14 ? "d" : "g", CultureInfo.CurrentCulture);
            }
            else if (value != null && asText && !(value is string))
            {
                var format = new NumberFormat(reader.GetNumberFormatString(index) ?? "General");
                value = format.IsValid ? format.Format(value, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (value is string text)
            {
                value = trim ? text.Trim() : text;
                if (((string)value).Length == 0)
                {
                    return DBNull.Value;
                }
            }
            return value ?? DBNull.Value;
        }
    }
}
