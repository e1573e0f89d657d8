/*
 * Turns bank statements into receipts and payments through the bank upload screens. One test
 * writes an Excel statement and the other draws a ruled PDF table. Both pass through Upload, which
 * picks the layout and bank ledger, loads the file, and then works on the bank-or-cash sheet that
 * opens. In both statements the first line is a deposit, the second has neither amount and the
 * third is a withdrawal. Verify flags the middle line, which is deleted before the other two are
 * uploaded.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.ViewModel;
using JaldeTix;
using JaldeTix.Tally.Bank;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.ListView;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using Spreadsheet = Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet;

using static Tests.Screen;
namespace Tests.Gstr
{
    /// <summary>
    /// Bank statements from their upload screens to receipts and payments in the Tally stand-in:
    /// each statement has a line without an amount, which verify flags; the user names the party
    /// of each line, takes the flagged one out and uploads the rest.
    /// </summary>
    [Collection("LocalDb")]
    public class BankToTallyTests : AppData
    {
        /// <summary>Loads the statement as the given bank's layout into the HDFC Bank ledger, then verifies and uploads.</summary>
        private void Upload(Form upload, string file, string layout)
        {
            upload.Show();
            Find<TextBox>(upload, "txtBankFilePath").Text = file;
            // The layout name selects how the file's columns are read; the two tests pass
            // different bank layouts.
            Find<SfComboBox>(upload, "cbTemplateName").SelectedValue = layout;
            var bank = Find<MultiColumnComboBox>(upload, "multiColumnBankNameComboBox");
            // The bank ledger is found by name among the combo's items. FindIndex gives -1 if no
            // such ledger exists.
            bank.SelectedIndex = bank.Items.Cast<LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
            WithDialogsAnswered(() => Call(upload, "btnLoad_Click", upload, EventArgs.Empty));

            // Loading opens a BankOrCashForm. Single fails if none or more than one is open, and
            // the using block disposes it afterwards.
            using (var form = Application.OpenForms.OfType<BankOrCashForm>().Single())
            {
                var sheet = Field<Spreadsheet>(form, "bankOrCashSpreadSheet");
                // Column 2 takes the party. Rows 3 and 4 get the customer and row 5 the supplier,
                // since data starts at row 3.
                foreach (var row in new[] { 3, 4, 5 }) sheet.ActiveSheet.Range[row, 2].Value = row == 5 ? "Sharma Suppliers" : "Mehta Electronics";
                WithDialogsAnswered(() => Call(form, "btnVerify_Click", form, EventArgs.Empty));
                // The comment sits on column 5 of the amountless line. The null-conditional lets a
                // missing comment fail the assert instead of throwing.
                Assert.Equal("Kindly provide either credit or debit amount.", sheet.ActiveSheet.Range[4, 5].Comment?.Text);
                // Deleting row 4 shifts the withdrawal up, so the upload sends two lines and
                // expects two Uploaded statuses.
                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Field<DataTable>(form, "ResultDataTable").Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            // The receipt keeps the statement's date, 15 April.
            Assert.Equal("20240415", (string)Voucher("Receipt", v => ((string)v.Element("NARRATION")).Contains("R" + Number)).Element("DATE"));
            Assert.Contains("P" + Number, Vouchers("Payment"));
            // The dropped line's X tag must not appear in the vouchers returned for an empty type.
            Assert.DoesNotContain("X" + Number, Vouchers(""));
        }

        [Fact]
        public void HdfcExcelStatementBecomesBankVouchers()
        {
            // Around the three statement lines sit a bank title, a row of asterisks under the
            // header, an empty row and a summary line.
            var file = Workbook(System.IO.Path.Combine(Root, "hdfc.xlsx"), "Sheet1",
                new object[] { "HDFC BANK Ltd" },
                new object[] { "Date", "Narration", "Chq./Ref.No.", "Value Dt", "Withdrawal Amt.", "Deposit Amt.", "Closing Balance" },
                new object[] { "********", "********", "********", "********", "********", "********", "********" },
                new object[] { "15/04/24", "NEFT-MEHTA R" + Number, "N1", "15/04/24", null, "1180.00", "6280.00" },
                new object[] { "16/04/24", "CHARGES REVERSED X" + Number, null, "16/04/24", null, null, "6280.00" },
                new object[] { "17/04/24", "TO SHARMA P" + Number, "C7", "17/04/24", "500.00", null, "5780.00" },
                new object[0],
                new object[] { "STATEMENT SUMMARY" });
            var (fileUtility, uiHelper, metadata) = Dependencies();
            Upload(new BankToTallyUploadForm(fileUtility, uiHelper, metadata), file, "HDFC Bank");
        }
    
        [Fact]
        public void SbiPdfStatementBecomesBankVouchers()
        {
            // The statement's table as the bank prints it: text in ruled cells.
            string[][] rows =
            {
                new[] { "Txn Date", "Value Date", "Description", "Ref No./ChequeNo.", "Debit", "Credit", "Balance" },
                new[] { "15 Apr 2024", "15 Apr 2024", "NEFT MEHTA R" + Number, "N1", "", "1180.00", "6280.00" },
                new[] { "16 Apr 2024", "16 Apr 2024", "CHARGES REVERSED X" + Number, "", "", "", "6280.00" },
                new[] { "17 Apr 2024", "17 Apr 2024", "TO SHARMA P" + Number, "C7", "500.00", "", "5780.00" },
            };
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            var page = builder.AddPage(842, 595);
            // Eight x edges bound seven columns. The page is 842 by 595 points, landscape A4.
            double[] x = { 30, 100, 170, 360, 460, 560, 660, 760 };
            // Row r's top edge is 500 - 20r, so the header spans 500 down to 480.
            double Y(int row) => 500 - row * 20;
            // Five horizontal lines (r = 0 to 4) close the four table rows; the vertical lines run
            // from the top edge to the bottom one.
            for (int r = 0; r <= rows.Length; r++) page.DrawLine(new PdfPoint(x[0], Y(r)), new PdfPoint(x[7], Y(r)));
            foreach (var left in x) page.DrawLine(new PdfPoint(left, Y(0)), new PdfPoint(left, Y(rows.Length)));
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 7; c++) page.AddText(rows[r][c], 8, new PdfPoint(x[c] + 3, Y(r + 1) + 6), font);
            var file = System.IO.Path.Combine(Root, "sbi.pdf");
            System.IO.File.WriteAllBytes(file, builder.Build());
            var (fileUtility, uiHelper, metadata) = Dependencies();
            Upload(new BankToTallyPdfUploadForm(fileUtility, uiHelper, metadata), file, "State Bank Of India (Savings)");
        }
    }
}
