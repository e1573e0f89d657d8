/*
 * Exercises the spreadsheet and CSV readers and the row validators directly, without any screens.
 * Workbooks are built with ClosedXML in the temp folder and read back through the sales loader,
 * both of the Excel helper's read methods, and the CSV helper. Validators run on single DataRows
 * and report through the rows' Status and StatusComments columns. The tests pin how the loader
 * types columns, how blank rows and formatted cells come back, and the error raised for a file
 * that is not a workbook.
 */
using BusinessEntity;
using ClosedXML.Excel;
using ExcelDataUtility;
using PreProcessorLoader;
using PreProcessorUploader.Validator;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Excel
{
    public class ExcelLoadTests
    {
        /// <summary>
        /// A GUID file name keeps tests that run at the same time from writing the same file.
        /// </summary>
        private static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);

        /// <summary>
        /// Writes rows[r][c] to cell (r + 1, c + 1), since ClosedXML counts from 1. Null entries
        /// are skipped so those cells stay empty. The sheet is named Sales, which ReadExcelDataV2
        /// uses as the table name.
        /// </summary>
        private static string SaveWorkbook(params object[][] rows)
        {
            var path = TempFile(".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Sales");
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                workbook.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void SalesSheetIsLoadedAndValidated()
        {
            // Row 1 holds group labels (blank and repeated), row 2 the field names, as the templates do.
            var path = SaveWorkbook(
                new object[] { null, null, null, null, null, null, null, null, null, "Duties and Taxes", "Duties and Taxes" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total", "IGST", "CGST" },
                new object[] { 1, "Sales", new DateTime(2024, 4, 15), 101, "Asha Traders", "27AAPFU0939F1ZV", "Maharashtra", "April", 1180.5, 0, 90 });
            // The metadata carries the company and file path. The loader stamps the company name
            // onto each row it reads.
            var metadata = new EntityMetadata(new CompanyMaster { CompanyName = "Demo Co" }) { FilePath = path };
            var loader = new SalesPreProcessorLoader(metadata, new Dictionary<string, List<string>>());

            // The schema table comes first. ValidateInput must pass on it before ReadData fills
            // it, and its message is shown if the assert fails.
            var table = loader.CreateTableSchema();
            Assert.True(loader.ValidateInput(table, out var message), message);
            loader.ReadData(table, path);

            var row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal(new DateTime(2024, 4, 15), row["Invoice_Date"]);
            // A numeric cell 101 read into the invoice-number column becomes the text "101", while
            // Total becomes the decimal 1180.5.
            Assert.Equal("101", row["Invoice_Number"]);
            Assert.Equal(1180.5m, row["Total"]);
            Assert.Equal("Demo Co", row["CompanyName"]);
            // Party names read from the sheet are gathered under SalesPartyNameLedgers.
            Assert.Equal(new[] { "Asha Traders" }, loader.GetInputLedgers()["SalesPartyNameLedgers"]);

            new SalesValidator().Validate(row, metadata);
            // A valid row is left as NotStarted, ready for upload.
            Assert.Equal("NotStarted", row["Status"]);
            // A name of only a space counts as missing, so the second validation fails with the
            // party-name message.
            row["Customer_Name"] = " ";
            new SalesValidator().Validate(row, metadata);
            Assert.Equal("Failed", row["Status"]);
            Assert.Contains("partyName is null", row["StatusComments"].ToString());
        }

        [Fact]
        public void PurchaseValidatorFlagsBadDate()
        {
            // Every column is untyped, so the date reaches the validator as text. Metadata is
            // passed as null here.
            var table = new DataTable();
            foreach (var name in new[] { "CompanyName", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Total", "Status", "StatusComments" })
                table.Columns.Add(name);
            var row = table.Rows.Add("Demo Co", "2024-04-15", "P-1", "Ravi Steel", "500", "", "");
            new PurchaseValidator().Validate(row, null);
            Assert.Equal("NotStarted", row["Status"]);
            // Month 13 and day 45 cannot be parsed, which turns the row to Failed.
            row["Invoice_Date"] = "2024-13-45";
            new PurchaseValidator().Validate(row, null);
            Assert.Equal("Failed", row["Status"]);
            Assert.Contains("not a valid date", row["StatusComments"].ToString());
        }

        [Fact]
        public void BankStatementKeepsBlankRowsAndShowsCellsAsText()
        {
            // The rows are a title, an empty row, headers padded with spaces, and one data row
            // with a plain date, text, a number and a date-time.
            var path = SaveWorkbook(
                new object[] { "Statement of account" },
                new object[] { null },
                new object[] { " Date ", "Narration", "Deposit Amt.", "Value Dt" },
                new object[] { new DateTime(2023, 4, 25), "NEFT", 2500, new DateTime(2023, 4, 25, 10, 30, 0) });
            using (var workbook = new XLWorkbook(path))
            {
                // Formats are applied by reopening the saved workbook, so the reader sees the
                // styled cells.
                workbook.Worksheet(1).Cell(4, 1).Style.DateFormat.Format = "dd/mm/yy";
                workbook.Worksheet(1).Cell(4, 4).Style.NumberFormat.NumberFormatId = 22;
                workbook.Save();
            }

            var table = new ExcelDataHelper().ReadExcelDataV2(path, false).Tables["Sales"];

            // The empty second row is kept as a row of DBNull, and the padded header comes back
            // trimmed.
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal(DBNull.Value, table.Rows[1][0]);
            Assert.Equal("Date", table.Rows[2][0]);
            // The date separator is the culture's, as Excel shows it; Excel's built-in date with time reads back unchanged.
            Assert.Equal("25-04-23", table.Rows[3][0]);
            Assert.Equal(new DateTime(2023, 4, 25, 10, 30, 0), Convert.ToDateTime(table.Rows[3][3]));
            // The older ReadExcelData returns the same cell as a DateTime rather than as text.
            Assert.Equal(new DateTime(2023, 4, 25), new ExcelDataHelper().ReadExcelData(path, false).Tables[0].Rows[3][0]);
        }

        [Fact]
        public void CsvFirstLineNamesTheColumns()
        {
            var path = TempFile(".csv");
            // The header line names the columns. The empty trailing field reads as DBNull, and
            // values stay text.
            File.WriteAllText(path, "Order Id,SGST Rate,IGST Rate\nA1,9,\n");
            var table = new CsvDataHelper().ReadExcelData(path);
            Assert.Equal("9", table.Rows[0]["SGST Rate"]);
            Assert.Equal(DBNull.Value, table.Rows[0]["IGST Rate"]);
        }

        [Fact]
        public void NonWorkbookThrowsInvalidFileSignature()
        {
            var path = TempFile(".xls");
            File.WriteAllText(path, "not a workbook");
            // Only the message is pinned, since the exception type is left open.
            var error = Assert.ThrowsAny<Exception>(() => new ExcelDataHelper().ReadExcelDataV2(path, false));
            Assert.Equal("Invalid file signature.", error.Message);
        }
    }
}
