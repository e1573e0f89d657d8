using System;
using System.Linq;
using JaldeTix;
using Xunit;

namespace Tests.Purchase
{
    /// <summary>The purchase side's and the bank's Excel to Tally screens, run against the Tally stand-in.</summary>
    [Collection("LocalDb")]
    public class PurchaseScreenTests : ScreenJob
    {
        [Fact]
        public void PurchaseFormFlagsWrongTotalAndUploadsTheGoodRows()
        {
            var input = Sheet("PurchaseSheet.xlsx", "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Supplier_Name,Narration,Purchase>Purchase @ 18%,CGST,SGST,Round Off,Total",
                new object[] { 1, "Purchase", April(5), "A" + Number, "Sharma Suppliers", "first", 100, 9, 9, 0, 118 },
                new object[] { 2, "Purchase", April(6), "B" + Number, "Sharma Suppliers", "typo", 100, 9, 9, 0, 181 },
                new object[] { 3, "Purchase", April(7), "C" + Number, "Gupta Traders", "third", 200, 18, 18, 0, 236 });
            using (var form = Screen<PurchaseForm>("purchaseSpreadSheet", input))
            {
                var (passed, flags) = Verify(form, "purchaseSpreadSheet");
                Assert.False(passed);
                Assert.Contains(flags, f => f.Row == 4 && f.Comment.StartsWith("Total value is not matching"));
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "purchaseSpreadSheet", 4));
            }
            var vouchers = Vouchers("Purchase");
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }

        [Fact]
        public void BankOrCashFormFlagsUnknownCostCentreAndUploadsTheGoodRows()
        {
            var input = Sheet("BankOrCashSheet.xlsx", "Date,Ledger_Name,Narration,Receipt/Deposit,Payment/Withdrawal,Cost_Centre",
                new object[] { April(8), "Mehta Electronics", "R" + Number, 500, null, "Head Office" },
                new object[] { April(9), "Mehta Electronics", "X" + Number, 700, null, "Head Ofice" },
                new object[] { April(10), "Sharma Suppliers", "P" + Number, null, 300, null });
            using (var form = Screen<BankOrCashForm>("bankOrCashSpreadSheet", null))
            {
                var bank = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(form, "multiColumnBankNameComboBox");
                bank.SelectedIndex = bank.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "bankOrCashSpreadSheet").Open(input);
                var (passed, flags) = Verify(form, "bankOrCashSpreadSheet");
                Assert.False(passed);
                Assert.Contains((4, "Kindly select valid cost centre name."), flags);
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "bankOrCashSpreadSheet", 4));
            }
            Assert.Contains("R" + Number, Vouchers("Receipt"));
            Assert.Contains("P" + Number, Vouchers("Payment"));
            Assert.DoesNotContain("X" + Number, Vouchers(""));
        }
    }
}
