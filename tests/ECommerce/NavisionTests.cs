using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix.ECommerce.Navision;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>Navision sales invoices, and purchase invoices and delivery challans, from the Navision screen to vouchers with items in Tally.</summary>
    [Collection("LocalDb")]
    public class NavisionTests
    {
        [Fact]
        public void NavisionInvoiceBecomesASale()
        {
            using (var job = new Job())
            {
                // Navision's printed invoice: the ship-to party, its GSTIN and place of supply, the
                // invoice number and date, then the item table; the second item is misspelt.
                string file = Workbook(Path.Combine(job.Root, "navision-sales.xlsx"), "Sheet1",
                    new object[] { "Tax Invoice" },
                    new object[] { null, "Ship To" },
                    new object[] { null, "Mehta Electronics" },
                    new object[] { null, "GSTIN No. : 27AAFCM5678K1Z2 Place of Supply : Maharashtra" },
                    new object[] { null, null, null, null, null, null, null, "Invoice No. :- N" + job.Number, null, null, "Dated :- 15-Apr-2024" },
                    new object[] { null, "Sl. No.", "Description of Goods", "Hsn/sac", "Qty", "Rate", "UOM" },
                    new object[] { null, null, null, null, null, "(Rs)" },
                    new object[] { null, "1", "LED Monitor 24in", "8528", 2, 8000, "Nos" },
                    new object[] { null, "2", "LED Monitr 24in", "8528", 1, 8000, "Nos" });

                var form = job.Click(job.Open<NavisionToTallyForm>(), "btnNavisionSalesToTally");
                Find<TextBox>(form, "txtNavisionSalesFile").Text = file;
                var sales = job.Click(form, "btnLoad");
                // The invoice names no sales ledger and no totals: the user picks the ledger on the
                // sheet and has the totals worked out without rounding.
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(sales, "salesWithInventorySpreadSheet").ActiveSheet;
                int ledger = Enumerable.Range(1, sheet.UsedRange.LastColumn).Single(c => sheet.Range[2, c].DisplayText == "Sales_Ledger_Name");
                foreach (int row in new[] { 3, 4 }) sheet.Range[row, ledger].Value = "Sales @ 18%";
                Call(sales, "splitRoundOffButton_DropDowItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripItem>(sales, "tsiNoRounding")));
                Assert.Equal("Inventory does not exists in tally.", job.VerifyAndUpload(sales, "salesWithInventorySpreadSheet"));
                Assert.Contains("N" + job.Number, Vouchers("Sales"));
            }
        }

        [Fact]
        public void NavisionPurchaseInvoiceBecomesAPurchase() => Purchase("btnNavisionPurchaseToTally");

        [Fact]
        public void NavisionDeliveryChallanBecomesAPurchase() => Purchase("btnNavisionDeliveryChallanPurchaseToTally");

        /// <summary>A supplier's Navision invoice or delivery challan from its button to a purchase with items in Tally.</summary>
        private static void Purchase(string button)
        {
            using (var job = new Job())
            {
                // A supplier's Navision printout in the same layout as an invoice, its item table's
                // first label padded with a space; the second item is misspelt.
                string file = Workbook(Path.Combine(job.Root, "navision-purchase.xlsx"), "Sheet1",
                    new object[] { "Tax Invoice" },
                    new object[] { null, "Ship To" },
                    new object[] { null, "Sharma Suppliers" },
                    new object[] { null, "GSTIN No. : 27AAHCS3456M1Z4 Place of Supply : Maharashtra" },
                    new object[] { null, null, null, null, null, null, null, "Invoice No. :- P" + job.Number, null, null, "Dated :- 16-Apr-2024" },
                    new object[] { null, "Sl. No. ", "Description of Goods", "Hsn/sac", "Qty", "Rate", "UOM" },
                    new object[] { null, null, null, null, null, "(Rs)" },
                    new object[] { null, "1", "Wireless Keyboard", "8471", 5, 900, "Nos" },
                    new object[] { null, "2", "Wireles Keyboard", "8471", 1, 900, "Nos" });

                var form = job.Click(job.Open<NavisionToTallyForm>(), button);
                Find<TextBox>(form, "txtNavisionSalesFile").Text = file;
                var purchase = job.Click(form, "btnLoad");
                // The user picks the voucher type and purchase ledger on the sheet and has the
                // totals worked out without rounding.
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(purchase, "purchaseWithInventorySpreadSheet").ActiveSheet;
                foreach (var (column, value) in new[] { ("Voucher_Type", "Purchase"), ("Purchase_Ledger_Name", "Purchase @ 18%") })
                    foreach (int row in new[] { 3, 4 }) sheet.Range[row, Enumerable.Range(1, sheet.UsedRange.LastColumn).Single(c => sheet.Range[2, c].DisplayText == column)].Value = value;
                Call(purchase, "splitRoundOffButton_DropDowItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripItem>(purchase, "tsiNoRounding")));
                Assert.Equal("Inventory does not exists in tally.", job.VerifyAndUpload(purchase, "purchaseWithInventorySpreadSheet"));
                Assert.Contains("P" + job.Number, Vouchers("Purchase"));
            }
        }
    }
}
