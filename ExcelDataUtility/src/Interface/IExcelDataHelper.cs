/*
 * Declares the three workbook readers: stored cell types, displayed text, and trimmed displayed
 * text.
 */
using System.Data;

namespace ExcelDataUtility.Interface
{
    public interface IExcelDataHelper
    {
        DataSet ReadExcelData(string filePath, bool useHeaderRow);
        DataSet ReadExcelDataV1(string filePath, bool useHeaderRow);
        DataSet ReadExcelDataV2(string filePath, bool useHeaderRow);
    }
}
