using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JaldeTix.Tally.GSTR1.EInvoice;
using JaldeTix.Tally.GSTR1.Json;
using JaldeTix.Tally.GSTR2A;
using JaldeTix.Tally.GSTR2B;
using Syncfusion.WinForms.DataGrid;
using Xunit;
using Spreadsheet = Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet;

using static Tests.Screen;
namespace Tests.Gstr
{
    /// <summary>
    /// The returns' jobs from their mapping screens to the vouchers in the Tally stand-in: each file
    /// holds one invoice whose value does not match its lines, which verify flags; the user takes
    /// that row out and uploads the rest.
    /// </summary>
    [Collection("LocalDb")]
    public class GstrJobTests : AppData
    {
        /// <summary>The setting rows a grid of the mapping screen shows.</summary>
        private static IEnumerable<object> Rows(Form mapping, string grid) => ((System.Collections.IEnumerable)Field<SfDataGrid>(mapping, grid).DataSource).Cast<object>();

        /// <summary>
        /// Goes on from the filled mapping screen to the upload screen, verifies, checks the flag on
        /// the second invoice's total, takes that row out, uploads, and reads the vouchers back.
        /// </summary>
        private void UploadFromMapping<T>(Form mapping, string sheetName, string voucherType) where T : Form
        {
            WithDialogsAnswered(() => Call(mapping, "btnNext_Click", mapping, EventArgs.Empty));
            using (var form = Application.OpenForms.OfType<T>().Single())
            {
                var sheet = Field<Spreadsheet>(form, sheetName);
                WithDialogsAnswered(() => Call(form, "btnVerify_Click", form, EventArgs.Empty));
                int total = Enumerable.Range(1, 50).First(c => sheet.ActiveSheet.Range[2, c].DisplayText == "Total");
                Assert.StartsWith("Total value is not matching", sheet.ActiveSheet.Range[4, total].Comment?.Text);
                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Field<DataTable>(form, "ResultDataTable").Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            var vouchers = Vouchers(voucherType);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
            // Invoice A keeps its date, 15 April.
            Assert.Equal("20240415", (string)XDocument.Parse(vouchers).Descendants("VOUCHER").Single(v => (string)v.Element("VOUCHERNUMBER") == "A" + Number).Element("DATE"));
        }

        [Fact]
        public void Gstr1EInvoiceFileBecomesSalesVouchers()
        {
            var file = Workbook(System.IO.Path.Combine(Root, "einvoice.xlsx"), "b2b",
                new object[] { "Summary For B2B" }, new object[] { "" }, new object[] { "" },
                new object[] { "GSTIN/UIN of Recipient", "Receiver Name", "Invoice number", "Invoice Date", "Invoice value", "Place of Supply", "Rate", "Taxable Value", "Integrated Tax", "Central Tax", "State/UT Tax", "Cess" },
                new object[] { "27AAFCM5678K1Z2", "Mehta", "A" + Number, new DateTime(2024, 4, 15), 1180, "27-Maharashtra", 18, 1000, 0, 90, 90, 0 },
                new object[] { "27AAFCM5678K1Z2", "Mehta", "B" + Number, new DateTime(2024, 4, 16), 1811, "27-Maharashtra", 18, 1000, 0, 90, 90, 0 },
                new object[] { "27AAFCM5678K1Z2", "Mehta", "C" + Number, new DateTime(2024, 4, 17), 2360, "27-Maharashtra", 18, 2000, 0, 180, 180, 0 });
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var mapping = new GSTR1EInvoiceFieldMappingForm(fileUtility, uiHelper, metadata);
            mapping.Show();
            Find<TextBox>(mapping, "txtGSTR1EInvoiceFile").Text = file;
            foreach (dynamic row in Rows(mapping, "dgSalesLedgerMapping")) row.Sales18Pct = "Sales @ 18%";
            foreach (dynamic row in Rows(mapping, "dgTaxLedgerMapping")) row.Rate18Pct = row.TaxType;
            UploadFromMapping<Gstr1EInvoiceSalesForm>(mapping, "salesSpreadSheet", "Sales");
        }
    
        [Fact]
        public void Gstr1JsonBecomesSalesVouchers()
        {
            string Invoice(string number, int day, int value, int taxable) =>
                $"{{\"inum\":\"{number}{Number}\",\"idt\":\"{day}-04-2024\",\"val\":{value},\"itms\":[{{\"num\":1,\"itm_det\":{{\"rt\":18,\"txval\":{taxable},\"iamt\":0,\"camt\":{taxable * 9 / 100},\"samt\":{taxable * 9 / 100},\"csamt\":0}}}}]}}";
            var file = System.IO.Path.Combine(Root, "gstr1.json");
            System.IO.File.WriteAllText(file, "{\"gstin\":\"27AABCS1234F1Z5\",\"fp\":\"042024\",\"b2b\":[{\"ctin\":\"27AAFCM5678K1Z2\",\"inv\":[" +
                Invoice("A", 15, 1180, 1000) + "," + Invoice("B", 16, 1811, 1000) + "," + Invoice("C", 17, 2360, 2000) + "]}]}");
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var mapping = new GSTR1JsonFieldMappingForm(fileUtility, uiHelper, metadata);
            mapping.Show();
            Find<TextBox>(mapping, "txtGSTR1JsonFile").Text = file;
            foreach (dynamic row in Rows(mapping, "dgSalesLedgerMapping")) row.Sales18Pct = "Sales @ 18%";
            foreach (dynamic row in Rows(mapping, "dgTaxLedgerMapping")) row.Rate18Pct = row.TaxType;
            UploadFromMapping<Gstr1JsonSalesForm>(mapping, "salesSpreadSheet", "Sales");
        }
    
        /// <summary>
        /// A GSTR-2A or 2B return's B2B sheet (its headers in rows 5 and 6) from Sharma Suppliers, read
        /// through the mapping screen: purchases at 18% go to "Purchase @ 18%" and the taxes to their ledgers.
        /// </summary>
        private void PurchaseReturn<T>(Form mapping, string fileBox) where T : Form
        {
            object[] Invoice(string number, int day, int value, int taxable) =>
                new object[] { "27AAHCS3456M1Z4", "Sharma", number + Number, "Regular", new DateTime(2024, 4, day), value, "Maharashtra", "N", 18, taxable, 0, taxable * 0.09, taxable * 0.09, 0 };
            var file = Workbook(System.IO.Path.Combine(Root, "gstr2.xlsx"), "B2B",
                new object[] { "Goods and Services Tax - GSTR-2" }, new object[0], new object[0], new object[0],
                new object[] { "GSTIN of supplier", "Trade/Legal name of the Supplier", "Invoice details", null, null, null, "Place of supply", "Reverse Charge", "Rate (%)", "Taxable Value (₹)", "Tax Amount" },
                new object[] { null, null, "Invoice number", "Invoice type", "Invoice Date", "Invoice Value (₹)", null, null, null, null, "Integrated Tax  (₹)", "Central Tax (₹)", "State/UT tax (₹)", "Cess  (₹)" },
                Invoice("A", 15, 1180, 1000), Invoice("B", 16, 1811, 1000), Invoice("C", 17, 2360, 2000));
            mapping.Show();
            Find<TextBox>(mapping, fileBox).Text = file;
            foreach (dynamic row in Rows(mapping, "dgPurchaseLedgerMapping")) row.Purchase18Pct = "Purchase @ 18%";
            foreach (dynamic row in Rows(mapping, "dgTaxLedgerMapping")) row.Rate18Pct = row.TaxType;
            UploadFromMapping<T>(mapping, "purchaseSpreadSheet", "Purchase");
        }

        [Fact]
        public void Gstr2AFileBecomesPurchaseVouchers()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            PurchaseReturn<Gstr2APurchaseForm>(new GSTR2AFieldMappingForm(fileUtility, uiHelper, metadata), "txtGSTR2AFile");
        }

        [Fact]
        public void Gstr2BFileBecomesPurchaseVouchers()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            PurchaseReturn<Gstr2BPurchaseForm>(new GSTR2BFieldMappingForm(fileUtility, uiHelper, metadata), "txtGSTR2BFile");
        }
    }
}
