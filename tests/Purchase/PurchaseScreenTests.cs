using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix;
using Xunit;

namespace Tests.Purchase
{
    /// <summary>
    /// Runs the purchase and bank screens as the main window opens them, against the Tally stand-in;
    /// the application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class PurchaseScreenTests : ScreenJobTests
    {
        /// <summary>The screen's base sheet, where the installed program keeps it (its name joins the folders with '\').</summary>
        private static string Template(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PririRaApp", "Data\\Spreadsheet\\" + name);

        [Fact]
        public void PurchaseFormFlagsWrongTotalAndUploadsTheGoodRows()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var groups = new object[] { null, null, null, null, null, null, null, null, "Purchase", "Duties and Taxes", "Duties and Taxes", "Rounding Off" };
            var header = new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN", "Place_of_Supply", "Narration", "Purchase @ 18%", "CGST", "SGST", "Round Off", "Total", "Status", "StatusComments" };
            Workbook(Template("PurchaseSheet.xlsx"), "Sheet1", groups, header);
            var input = Workbook(Path.Combine(Root, "purchase.xlsx"), "Sheet1", groups, header,
                new object[] { 1, "Purchase", new DateTime(2024, 4, 5), "A" + Number, "Sharma Suppliers", null, null, "first", 100, 9, 9, 0, 118 },
                new object[] { 2, "Purchase", new DateTime(2024, 4, 6), "B" + Number, "Sharma Suppliers", null, null, "typo", 100, 9, 9, 0, 181 },
                new object[] { 3, "Purchase", new DateTime(2024, 4, 7), "C" + Number, "Gupta Traders", null, null, "third", 200, 18, 18, 0, 236 });

            using (var form = new PurchaseForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "purchaseSpreadSheet");
                sheet.Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.StartsWith("Total value is not matching", sheet.ActiveSheet.Range[4, 13].Comment.Text);

                // The user takes the flagged row out and uploads the rest.
                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                var table = Field<DataTable>(form, "ResultDataTable");
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, table.Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            var vouchers = Vouchers("Purchase");
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }

        [Fact]
        public void BankOrCashFormFlagsUnknownCostCentreAndUploadsTheGoodRows()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var header = new object[] { "Date", "Ledger_Name", "Narration", "Receipt/Deposit", "Payment/Withdrawal", "Cost_Centre", "Reference_Number", "Voucher_Number", "Instrument_Number", "Instrument_Date", "Instrument_Bank_Name", "Status", "StatusComments" };
            var hints = new object[] { "dd-MMM-yyyy", "Party or expense ledger" };
            Workbook(Template("BankOrCashSheet.xlsx"), "Sheet1", header, hints);
            var input = Workbook(Path.Combine(Root, "bank.xlsx"), "Sheet1", header, hints,
                new object[] { new DateTime(2024, 4, 8), "Mehta Electronics", "R" + Number, 500, null, "Head Office" },
                new object[] { new DateTime(2024, 4, 9), "Mehta Electronics", "X" + Number, 700, null, "Head Ofice" },
                new object[] { new DateTime(2024, 4, 10), "Sharma Suppliers", "P" + Number, null, 300 });

            using (var form = new BankOrCashForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                var bank = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(form, "multiColumnBankNameComboBox");
                bank.SelectedIndex = bank.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "bankOrCashSpreadSheet");
                sheet.Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.Equal("Kindly select valid cost centre name.", sheet.ActiveSheet.Range[4, 6].Comment.Text);

                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                var table = Field<DataTable>(form, "ResultDataTable");
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, table.Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            Assert.Contains("R" + Number, Vouchers("Receipt"));
            Assert.Contains("P" + Number, Vouchers("Payment"));
            Assert.DoesNotContain("X" + Number, Vouchers(""));
        }
    }
}
