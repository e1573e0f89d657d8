using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix.ECommerce.Amazon;
using Xunit;

namespace Tests.ECommerce
{
    /// <summary>
    /// Each marketplace's jobs from its screen on the main window to the Tally stand-in: a small
    /// report in the marketplace's layout through questionnaire and field mapping to the voucher
    /// screen, one row with a harmless mistake flagged, the rest uploaded.
    /// </summary>
    [Collection("LocalDb")]
    public class MarketplaceTests
    {
        private static readonly Dictionary<string, string> Answers = new Dictionary<string, string>
        {
            ["VoucherType"] = "Sales", ["SalesLedger"] = "Sales @ 18%", ["CGST"] = "CGST", ["SGST"] = "SGST", ["IGST"] = "IGST", ["CustomerName"] = "Mehta Electronics",
        };

        /// <summary>
        /// Runs the sales screen the mapping opened: verify flags one row, which the user takes out,
        /// and the rest is uploaded. Returns the flag's comment.
        /// </summary>
        private static string VerifyAndUpload(Job job, Form screen, string sheetField, string numberColumn = "Invoice_Number")
        {
            var sheet = Job.Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(screen, sheetField);
            job.Click(screen, "btnVerify", false);
            var flagged = Enumerable.Range(1, sheet.ActiveSheet.UsedRange.LastRow).SelectMany(r => Enumerable.Range(1, sheet.ActiveSheet.UsedRange.LastColumn).Select(c => (r, c)))
                .Where(p => sheet.ActiveSheet.Range[p.r, p.c].Comment != null).ToList();
            var row = flagged.Select(p => p.r).Distinct().Single();
            var comment = sheet.ActiveSheet.Range[flagged[0].r, flagged[0].c].Comment.Text;
            sheet.ActiveSheet.DeleteRow(row);
            job.Click(screen, "btnUpload", false);
            // The sheet's formatted blank rows come back as rows too; the filled ones are uploaded.
            Assert.All(Job.Field<DataTable>(screen, "ResultDataTable").Rows.Cast<DataRow>().Where(r => r[numberColumn].ToString() != ""), r => Assert.Equal("Uploaded", r["Status"].ToString()));
            return comment;
        }

        [Fact]
        public void AmazonB2BReportBecomesSalesVouchers()
        {
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "amazon-b2b.csv");
                File.WriteAllLines(file, new[]
                {
                    "Transaction Type,Invoice Number,Invoice Date,Order Id,Order Date,Buyer Name,Customer Bill To Gstid,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate,Remarks",
                    $"Shipment,A{job.Number},2024-04-15,O-1,2024-04-14,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,2,16000,0.09,0,first",
                    $"Shipment,B{job.Number},2024-04-16,O-2,2024-04-15,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,0.09,0,typo",
                });
                var questionnaire = job.Click(job.Open<AmazonToTallyForm>(), "btnAmazonB2BSalesToTally");
                Job.Answer(questionnaire, file, Answers);
                var mapping = job.Click(questionnaire, "btnNext");
                var screen = job.Click(mapping, "btnLoad");
                Assert.Equal("Inventory does not exists in tally.", VerifyAndUpload(job, screen, "salesWithInventorySpreadSheet"));
                var vouchers = Job.Vouchers("Sales");
                Assert.Contains("A" + job.Number, vouchers);
                Assert.DoesNotContain("B" + job.Number, vouchers);
            }
        }
    }
}
