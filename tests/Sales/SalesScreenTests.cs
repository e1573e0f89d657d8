using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix;
using Xunit;

namespace Tests.Sales
{
    /// <summary>
    /// Runs the Excel to Tally screens as the main window opens them, against the Tally stand-in;
    /// the application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class SalesScreenTests : ScreenJobTests
    {
        private static string Template(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PririRaApp", "Data", "Spreadsheet", name);

        // Upload is not tested: the request templates it reads (JaldeTix.XmlRequestTemplate.*.xml) are not in the tree.
        [Fact]
        public void SalesFormVerifyFlagsTheRowWithAnUnknownCustomer()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            Workbook(Template("SalesSheet.xlsx"), "Sheet1",
                new object[] { null, null, null, null, null, null, null, null, null, "Sales", "Duties and Taxes", "Duties and Taxes", "Round Off" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total" });
            var number = Guid.NewGuid().ToString("N").Substring(0, 6);
            var input = Workbook(Path.Combine(Root, "sales.xlsx"), "Sheet1",
                new object[] { null, null, null, null, null, null, null, null, null, "Sales", "Duties and Taxes", "Duties and Taxes", "Round Off" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total", "Sales @ 18%", "CGST", "SGST", "Round Off", "Status", "StatusComments" },
                new object[] { 1, "Sales", new DateTime(2024, 4, 5), "A" + number, "Mehta Electronics", null, null, "first", 118, 100, 9, 9, 0 },
                new object[] { 2, "Sales", new DateTime(2024, 4, 6), "B" + number, "Mehta Electronix", null, null, "typo", 118, 100, 9, 9, 0 },
                new object[] { 3, "Sales", new DateTime(2024, 4, 7), "C" + number, "Mehta Electronics", null, null, "third", 236, 200, 18, 18, 0 });

            using (var form = new SalesForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "salesSpreadSheet").Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.Equal(3, Field<DataTable>(form, "ResultDataTable").Rows.Count);
                Assert.Equal(new[] { "Mehta Electronix" }, Field<System.Collections.Generic.List<string>>(form, "invalidInputSalesPartyNameLedgers"));
            }
        }
    }
}
