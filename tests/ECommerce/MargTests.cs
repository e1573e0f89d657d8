using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix.ECommerce.Marg;
using Xunit;

namespace Tests.ECommerce
{
    /// <summary>Marg's GSTR-1 report from the Marg screen through questionnaire and mapping to sales in Tally.</summary>
    [Collection("LocalDb")]
    public class MargTests
    {
        [Fact]
        public void MargReportBecomesOneSaleAnInvoice()
        {
            using (var job = new Job())
            {
                // Marg's layout: four title rows, a two-row header (tax names over %age and Amount),
                // a section heading, then one row per invoice line; the first column is blank.
                // The second invoice's customer is misspelt.
                string file = Job.Workbook(Path.Combine(job.Root, "gstr1.xlsx"),
                    new object[] { "x" }, new object[] { "Sample Traders Pvt Ltd" }, new object[] { "GSTR-1" }, new object[] { "April 2024" }, new object[] { "" },
                    new object[] { null, "S.No", "Desc", "GSTIN", "Invoice Date", "Invoice No.", "Invoice Value", "Local/Central", "Invoice Type", "Taxable Amount", "CGST", null, "SGST", null, "IGST", null, "Cess" },
                    new object[] { null, null, null, null, null, null, null, null, null, null, "%age", "Amount", "%age", "Amount", "%age", "Amount" },
                    new object[] { null, "B2B Invoices" },
                    new object[] { null, "1", "Mehta Electronics", "", "2024-04-05", "A" + job.Number, "118", "Local", "B2B", "100", "9", "9", "9", "9", "0", "0", "0" },
                    new object[] { null, "2", "Mehta Electronix", "", "2024-04-04", "B" + job.Number, "236", "Local", "B2B", "200", "9", "18", "9", "18", "0", "0", "0" });

                var questionnaire = job.Click(job.Open<MargToTallyForm>(), "btnMargGstr1ToTally");
                Job.Find<RadioButton>(questionnaire, "rbNoAccountingWithInventory").Checked = true;
                Job.Find<RadioButton>(questionnaire, "rbNoCommonCustomers").Checked = true;
                Job.Answer(questionnaire, file, new Dictionary<string, string> { ["VoucherType"] = "Sales", ["SalesLedger"] = "Sales @ 18%", ["CGST"] = "CGST", ["SGST"] = "SGST", ["IGST"] = "IGST" });
                var sales = job.Click(job.Click(questionnaire, "btnNext"), "btnLoad");
                Assert.Equal("Kindly select valid customer name.", job.VerifyAndUpload(sales, "salesSpreadSheet"));
                Assert.Contains("Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.", job.Messages);
                var vouchers = Job.Vouchers("Sales");
                Assert.Contains("A" + job.Number, vouchers);
                Assert.DoesNotContain("B" + job.Number, vouchers);
            }
        }
    }
}
