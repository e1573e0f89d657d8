using ExcelDataReader;
using log4net;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Utility;

namespace ExcelDataUtility
{
    /// <summary>
    /// Reads a CSV file (comma, semicolon, tab, pipe or hash separated, told from the first lines)
    /// into one table: the first line gives the column names, every later line is a row of text,
    /// blank lines included, and an empty field is DBNull.
    /// </summary>
    public class CsvDataHelper
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DataTable ReadExcelData(string filePath)
        {
            try
            {
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = ExcelReaderFactory.CreateCsvReader(stream))
                {
                    return ExcelDataHelper.ReadTable(reader, true, i => ExcelDataHelper.CellValue(reader, i, false, false));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reading csv file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
