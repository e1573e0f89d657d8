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
    /// holds interstate invoices only (the JSON's first of two items), one whose value does not match
    /// its lines, which verify flags; the user takes that row out and uploads the rest.
    /// </summary>
    [Collection("LocalDb")]
    public class GstrJobTests : AppData
    {
        /// <summary>The setting rows a grid of the mapping screen shows.</summary>
        private static IEnumerable<object> Rows(Form mapping, string grid) => ((System.Collections.IEnumerable)Field<SfDataGrid>(mapping, grid).DataSource).Cast<object>();

        /// <summary>
        /// Goes on from the filled mapping screen to the upload screen, verifies, checks the flag on
        /// the second invoice's total, takes that row out, uploads, and reads the vouchers back: each
        /// voucher holds the party, the interstate ledger and IGST with the invoice's amounts, and its date.
        /// </summary>
        private void UploadFromMapping<T>(Form mapping, string sheetName, string voucherType, string party, string ledger, int sign) where T : Form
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
            var ours = XDocument.Parse(Vouchers(voucherType)).Descendants("VOUCHER").Where(v => v.Element("VOUCHERNUMBER").Value.EndsWith(Number)).ToList();
            // Invoice A keeps its date, 15 April.
            Assert.Equal("20240415", ours.Single(v => v.Element("VOUCHERNUMBER").Value == "A" + Number).Element("DATE").Value);
            var vouchers = ours.ToDictionary(v => v.Element("VOUCHERNUMBER").Value, v => v.Elements("LEDGERENTRIES.LIST").Select(l => l.Element("LEDGERNAME").Value + " " + l.Element("AMOUNT").Value));
            Assert.Equal(new[] { "A" + Number, "C" + Number }, vouchers.Keys.OrderBy(k => k));
            foreach (var (number, value, taxable) in new[] { ("A", 1475, 1250), ("C", 2360, 2000) })
                Assert.Equal(new[] { $"{party} {-sign * value}.00", $"{ledger} {sign * taxable}.00", $"IGST {sign * (value - taxable)}.00" }, vouchers[number + Number]);
        }

        /// <summary>Local sales at 18% go to "Sales @ 18%", interstate ones to "Interstate Sales @ 18%", the taxes to their ledgers.</summary>
        private static void SalesLedgers(Form mapping)
        {
            foreach (dynamic row in Rows(mapping, "dgSalesLedgerMapping")) row.Sales18Pct = row.State == "Local Sale" ? "Sales @ 18%" : "Interstate Sales @ 18%";
            foreach (dynamic row in Rows(mapping, "dgTaxLedgerMapping")) row.Rate18Pct = row.TaxType;
        }

        [Fact]
        public void Gstr1EInvoiceFileBecomesSalesVouchers()
        {
            var file = Workbook(System.IO.Path.Combine(Root, "einvoice.xlsx"), "b2b",
                new object[] { "Summary For B2B" }, new object[] { "" }, new object[] { "" },
                new object[] { "GSTIN/UIN of Recipient", "Receiver Name", "Invoice number", "Invoice Date", "Invoice value", "Place of Supply", "Rate", "Taxable Value", "Integrated Tax", "Central Tax", "State/UT Tax", "Cess" },
                new object[] { "29AAGCK9012L1Z8", "Kumar", "A" + Number, new DateTime(2024, 4, 15), 1475, "29-Karnataka", 18, 1250, 225, 0, 0, 0 },
                new object[] { "29AAGCK9012L1Z8", "Kumar", "B" + Number, new DateTime(2024, 4, 16), 1811, "29-Karnataka", 18, 1000, 180, 0, 0, 0 },
                new object[] { "29AAGCK9012L1Z8", "Kumar", "C" + Number, new DateTime(2024, 4, 17), 2360, "29-Karnataka", 18, 2000, 360, 0, 0, 0 });
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var mapping = new GSTR1EInvoiceFieldMappingForm(fileUtility, uiHelper, metadata);
            mapping.Show();
            Find<TextBox>(mapping, "txtGSTR1EInvoiceFile").Text = file;
            SalesLedgers(mapping);
            UploadFromMapping<Gstr1EInvoiceSalesForm>(mapping, "salesSpreadSheet", "Sales", "Kumar Stores", "Interstate Sales @ 18%", 1);
        }
    
        [Fact]
        public void Gstr1JsonBecomesSalesVouchers()
        {
            string Item(int taxable) => $"{{\"num\":1,\"itm_det\":{{\"rt\":18,\"txval\":{taxable},\"iamt\":{taxable * 18 / 100},\"camt\":0,\"samt\":0,\"csamt\":0}}}}";
            string Invoice(string number, int day, int value, params int[] taxables) =>
                $"{{\"inum\":\"{number}{Number}\",\"idt\":\"{day}-04-2024\",\"val\":{value},\"itms\":[{string.Join(",", taxables.Select(Item))}]}}";
            var file = System.IO.Path.Combine(Root, "gstr1.json");
            System.IO.File.WriteAllText(file, "{\"gstin\":\"27AABCS1234F1Z5\",\"fp\":\"042024\",\"b2b\":[{\"ctin\":\"29AAGCK9012L1Z8\",\"inv\":[" +
                Invoice("A", 15, 1475, 1000, 250) + "," + Invoice("B", 16, 1811, 1000) + "," + Invoice("C", 17, 2360, 2000) + "]}]}");
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var mapping = new GSTR1JsonFieldMappingForm(fileUtility, uiHelper, metadata);
            mapping.Show();
            Find<TextBox>(mapping, "txtGSTR1JsonFile").Text = file;
            SalesLedgers(mapping);
            UploadFromMapping<Gstr1JsonSalesForm>(mapping, "salesSpreadSheet", "Sales", "Kumar Stores", "Interstate Sales @ 18%", 1);
        }
    
        /// <summary>
        /// A GSTR-2A or 2B return's B2B sheet (its headers in rows 5 and 6) from Gupta Traders of Delhi, read
        /// through the mapping screen: local purchases at 18% go to "Purchase @ 18%", interstate ones to
        /// "Interstate Purchase @ 18%", the taxes to their ledgers.
        /// </summary>
        private void PurchaseReturn<T>(Form mapping, string fileBox) where T : Form
        {
            object[] Invoice(string number, int day, int value, int taxable) =>
                new object[] { "07AAJCG7890N1Z1", "Gupta", number + Number, "Regular", new DateTime(2024, 4, day), value, "Maharashtra", "N", 18, taxable, taxable * 0.18, 0, 0, 0 };
            var file = Workbook(System.IO.Path.Combine(Root, "gstr2.xlsx"), "B2B",
                new object[] { "Goods and Services Tax - GSTR-2" }, new object[0], new object[0], new object[0],
                new object[] { "GSTIN of supplier", "Trade/Legal name of the Supplier", "Invoice details", null, null, null, "Place of supply", "Reverse Charge", "Rate (%)", "Taxable Value (₹)", "Tax Amount" },
                new object[] { null, null, "Invoice number", "Invoice type", "Invoice Date", "Invoice Value (₹)", null, null, null, null, "Integrated Tax  (₹)", "Central Tax (₹)", "State/UT tax (₹)", "Cess  (₹)" },
                Invoice("A", 15, 1475, 1250), Invoice("B", 16, 1811, 1000), Invoice("C", 17, 2360, 2000));
            mapping.Show();
            Find<TextBox>(mapping, fileBox).Text = file;
            foreach (dynamic row in Rows(mapping, "dgPurchaseLedgerMapping")) row.Purchase18Pct = row.State == "Local Purchase" ? "Purchase @ 18%" : "Interstate Purchase @ 18%";
            foreach (dynamic row in Rows(mapping, "dgTaxLedgerMapping")) row.Rate18Pct = row.TaxType;
            UploadFromMapping<T>(mapping, "purchaseSpreadSheet", "Purchase", "Gupta Traders", "Interstate Purchase @ 18%", -1);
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
