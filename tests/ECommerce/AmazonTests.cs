using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeTix.ECommerce.Amazon;
using Syncfusion.WinForms.ListView;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>Amazon's B2C, vendor and return reports and payment report from the Amazon screen to Tally.</summary>
    [Collection("LocalDb")]
    public class AmazonTests
    {
        /// <summary>
        /// Row B's SKU is one letter off the stock item, so verify flags it with the inventory
        /// message and only invoice A reaches Tally.
        /// </summary>
        [Fact]
        public void AmazonB2CReportBecomesSalesVouchers() => MarketplaceTests.SalesReport<AmazonToTallyForm>("btnAmazonB2CSalesToTally", "Order Id", "Inventory does not exists in tally.", n => new[]
        {
            "Transaction Type,Invoice Number,Invoice Date,Order Id,Order Date,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate",
            $"Shipment,A{n},2024-04-15,O-1,2024-04-14,Maharashtra,LED Monitor 24in,8528,2,16000,0.09,0",
            $"Shipment,B{n},2024-04-16,O-2,2024-04-15,Maharashtra,LED Monitr 24in,8528,1,8000,0.09,0",
        });

        /// <summary>The refunds of a B2B report become credit notes; its shipment (C) is left out.</summary>
        [Fact]
        public void AmazonB2BReturnsBecomeCreditNotes() => MarketplaceTests.SalesReport<AmazonToTallyForm>("btnAmazonB2BSalesReturnToTally", "Order Id", "Inventory does not exists in tally.", n => new[]
        {
            "Transaction Type,Invoice Number,Invoice Date,Credit Note No,Credit Note Date,Order Id,Order Date,Buyer Name,Customer Bill To Gstid,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate",
            $"Refund,I-1,2024-04-15,A{n},2024-04-20,O-1,2024-04-14,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,1,8000,0.09,0",
            $"Refund,I-2,2024-04-16,B{n},2024-04-21,O-2,2024-04-15,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,0.09,0",
            $"Shipment,I-3,2024-04-16,B{n}C,2024-04-21,O-3,2024-04-15,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,1,8000,0.09,0",
        }, true);

        /// <summary>
        /// Both rows are refunds. B's misspelt SKU is flagged, so only credit note A is uploaded.
        /// </summary>
        [Fact]
        public void AmazonB2CReturnsBecomeCreditNotes() => MarketplaceTests.SalesReport<AmazonToTallyForm>("btnAmazonB2CSalesReturnToTally", "Order Id", "Inventory does not exists in tally.", n => new[]
        {
            "Transaction Type,Invoice Number,Invoice Date,Credit Note No,Credit Note Date,Order Id,Order Date,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate",
            $"Refund,I-1,2024-04-15,A{n},2024-04-20,O-1,2024-04-14,Maharashtra,LED Monitor 24in,8528,1,8000,0.09,0",
            $"Refund,I-2,2024-04-16,B{n},2024-04-21,O-2,2024-04-15,Maharashtra,LED Monitr 24in,8528,1,8000,0.09,0",
        }, true);

        /// <summary>A vendor report gives one GST rate a row; a supply within the company's state takes CGST and SGST.</summary>
        [Fact]
        public void AmazonVendorReportBecomesSalesVouchers() => MarketplaceTests.SalesReport<AmazonToTallyForm>("btnAmazonVendorSalesToTally", "Order Id", "Inventory does not exists in tally.", n => new[]
        {
            "Invoice Number,Invoice Date,Order Id,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,GST Rate",
            $"A{n},2024-04-15,PO-1,Maharashtra,LED Monitor 24in,8528,2,16000,18%",
            $"B{n},2024-04-16,PO-2,Maharashtra,LED Monitr 24in,8528,1,8000,18%",
        });

        /// <summary>
        /// A settlement report's orders become receipts from Amazon into the bank, one per order with
        /// its fees taken off; an order refunded in full nets to nothing and is flagged.
        /// The ledger chosen is offered again on the next opening.
        /// </summary>
        [Fact]
        public void AmazonPaymentReportBecomesReceipts()
        {
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "payment.csv");
                // Order A spans two lines: 500 less the 60 item fee less the 5 other fee nets 435.
                // Order B's price of 300 is taken back by the -300 other amount and nets 0.
                File.WriteAllLines(file, new[] { "order-id,deposit-date,price-amount,item-related-fee-amount,misc-fee-amount,other-fee-amount,direct-payment-amount,other-amount",
                    $"A{job.Number},2024-04-20,500,-60,,,,", $"A{job.Number},2024-04-20,,,,-5,,", $"B{job.Number},2024-04-20,300,,,,,-300" });
                // Counts every Amazon receipt in Tally, so the check compares against the count
                // taken before this run rather than a fixed number.
                int Receipts() => Regex.Matches(Vouchers("Receipt"), "<LEDGERNAME>Amazon</LEDGERNAME>").Count;
                int before = Receipts();
                var screen = job.Open<AmazonToTallyForm>();
                var form = job.Click(screen, "btnAmazonB2BPaymentToTally");
                form.Controls["txtAmazonPaymentFile"].Text = file;
                Find<SfComboBox>(form, "cbLedgerName").SelectedItem = "Amazon";
                var settlement = job.Click(form, "btnLoad");
                var bank = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(settlement, "multiColumnBankNameComboBox");
                // FindIndex gives -1 if no ledger is named HDFC Bank, which leaves no bank
                // selected.
                bank.SelectedIndex = bank.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(settlement, "bankOrCashSpreadSheet").ActiveSheet;
                // Sheet rows 3 and 4 hold the two orders; column 2 is the ledger and column 4 the
                // amount.
                Assert.Equal(new[] { "Amazon/435.00", "Amazon/0.00" }, Enumerable.Range(3, 2).Select(r => sheet.Range[r, 2].DisplayText + "/" + sheet.Range[r, 4].DisplayText));
                // Order B's zero row is the one verify flags.
                Assert.Equal("Kindly provide either credit or debit amount.", job.VerifyAndUpload(settlement, "bankOrCashSpreadSheet", "Reference_Number"));
                // Only order A's receipt is added; the flagged zero row is not uploaded.
                Assert.Equal(before + 1, Receipts());

                // A fresh click opens a new form, which must start with the ledger picked above.
                Assert.Equal("Amazon", Find<SfComboBox>(job.Click(screen, "btnAmazonB2BPaymentToTally"), "cbLedgerName").SelectedValue);
            }
        }
    }
}
