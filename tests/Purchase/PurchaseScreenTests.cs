/*
 * Exercises the Excel to Tally purchase, debit note and bank or cash screens end to end. Each test
 * builds an input workbook with Sheet, opens the form through Screen, runs Verify and Upload, then
 * reads vouchers back from Tally to see that only the rows that passed were posted. Purchase and
 * debit note forms share the Job helper with a header list and a row builder taking an id, a
 * number and a party. The bank and cash forms share BankJob, which feeds three rows, one of them
 * with a misspelled cost centre. Invoice numbers carry the run's Number so each run's vouchers can
 * be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessEntity;
using System.Windows.Forms;
using JaldeTix;
using Xunit;

using static Tests.Screen;
namespace Tests.Purchase
{
    /// <summary>The purchase side's and the bank's Excel to Tally screens, run against the Tally stand-in.</summary>
    [Collection("LocalDb")]
    public class PurchaseScreenTests : ScreenJob
    {
        [Fact]
        public void PurchaseFormFlagsWrongTotalAndUploadsTheGoodRows()
        {
            // Rows 1 and 3 are consistent, 100 + 9 + 9 = 118 and 200 + 18 + 18 = 236; row 2 gives
            // 181 instead of 118.
            var input = Sheet("PurchaseSheet.xlsx", "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Supplier_Name,Narration,Purchase>Purchase @ 18%,CGST,SGST,Round Off,Total",
                new object[] { 1, "Purchase", April(15), "A" + Number, "Sharma Suppliers", "first", 100, 9, 9, 0, 118 },
                new object[] { 2, "Purchase", April(16), "B" + Number, "Sharma Suppliers", "typo", 100, 9, 9, 0, 181 },
                new object[] { 3, "Purchase", April(17), "C" + Number, "Gupta Traders", "third", 200, 18, 18, 0, 236 });
            using (var form = Screen<PurchaseForm>("purchaseSpreadSheet", input))
            {
                var (passed, flags) = Verify(form, "purchaseSpreadSheet");
                Assert.False(passed);
                // RowId 2 is sheet row 4, as data starts at row 3 under the header row.
                Assert.Contains(flags, f => f.Row == 4 && f.Comment.StartsWith("Total value is not matching"));
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "purchaseSpreadSheet", 4));
            }
            // B is absent from Tally's purchase vouchers because its row failed the total check,
            // while A and C were posted.
            var vouchers = Vouchers("Purchase");
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }

        protected override string[] Parties => new[] { "Sharma Suppliers", "Sharma Supplier", "Gupta Traders" };

        /// <summary>Then the sheet written for invoices too many for the grid keeps their other ledgers' amounts.</summary>
        [Fact]
        public void PurchaseWithInventoryForm()
        {
            Job<PurchaseWithInventoryForm>("purchaseWithInventorySpreadSheet", "PurchaseWithInventorySheet.xlsx",
                "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Supplier_Name,Purchase_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total", "Purchase",
                (id, number, party) => new object[] { id, "Purchase", April(15), number, party, "Purchase @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 });
            using (var form = Screen<PurchaseWithInventoryForm>("purchaseWithInventorySpreadSheet", null))
            {
                // The entity is put straight into the form's list with a Freight ledger of 50, so
                // the Freight column of the written row can only come from its
                // PurchaseLedgerEntities.
                Field<List<PurchaseWithInventoryEntity>>(form, "PurchaseWithInventoryEntities").Add(new PurchaseWithInventoryEntity { PurchaseLedgerEntities = { new PurchaseLedgerEntity("Freight", 50) } });
                Assert.Equal("50", ImportSheetRow(form)["Freight"]);
            }
        }

        /// <summary>Then the sheet written for invoices too many for the grid keeps each one's batch, godown, dates and other ledgers.</summary>
        [Fact]
        public void PurchaseWithInventoryWithBatchForm()
        {
            Job<PurchaseWithInventoryWithBatchForm>("purchaseWithInventoryWithBatchSpreadSheet", "PurchaseWithInventoryWithBatchSheet.xlsx",
                "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Supplier_Name,Purchase_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Batch_Number,Godown_Name,Inventory_Amount,CGST,SGST,Round Off,Total", "Purchase",
                (id, number, party) => new object[] { id, "Purchase", April(15), number, party, "Purchase @ 18%", "LED Monitor 24in", 1, 100, "Nos", "B1", "Main Location", 100, 9, 9, 0, 118 });
            using (var form = Screen<PurchaseWithInventoryWithBatchForm>("purchaseWithInventoryWithBatchSpreadSheet", null))
            {
                // Batch, godown, both dates and a Freight ledger are set on the entity, and each
                // is expected back in its own column of the written row.
                Field<List<PurchaseWithInventoryWithBatchEntity>>(form, "PurchaseWithInventoryWithBatchEntities").Add(new PurchaseWithInventoryWithBatchEntity { BatchNumber = "B1", GodownName = "Main Location",
                    MfgDate = April(1), ExpiryDate = April(30), PurchaseLedgerEntities = { new PurchaseLedgerEntity("Freight", 50) } });
                var row = ImportSheetRow(form);
                // The dates are expected in dd-MMM-yy form, the way the written sheet shows them.
                Assert.Equal(new[] { "B1", "Main Location", April(1).ToString("dd-MMM-yy"), April(30).ToString("dd-MMM-yy"), "50" },
                    new[] { row["Batch_Number"], row["Godown_Name"], row["Mfg_Date"], row["Expiry_Date"], row["Freight"] });
            }
        }

        [Fact]
        public void DebitNotesForm() => Job<DebitNotesForm>("debitNotesSpreadSheet", "DebitNoteSheet.xlsx",
            "RowId,Voucher_Type,DN_Date,DN_Number,Invoice_Date,Invoice_Number,Nature_of_Return,Supplier_Name,Purchase>Purchase @ 18%,CGST,SGST,Round Off,Total", "Debit Note",
            (id, number, party) => new object[] { id, "Debit Note", April(15), number, April(14), "P" + number, "01-Sales Return", party, 100, 9, 9, 0, 118 });

        [Fact]
        public void DebitNotesWithInventoryForm() => Job<DebitNotesWithInventoryForm>("debitNotesWithInventorySpreadSheet", "DNWithInventorySheet.xlsx",
            "RowId,Voucher_Type,DN_Date,DN_Number,Original_Invoice_Date,Original_Invoice_Number,Nature_of_Return,Supplier_Name,Purchase_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total", "Debit Note",
            (id, number, party) => new object[] { id, "Debit Note", April(15), number, April(14), "P" + number, "01-Sales Return", party, "Purchase @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 });

        /// <summary>With run-time checks on, a discount typed into a row's empty cell works out its amount; the row's error is shown though it is the last row.</summary>
        [Fact]
        public void DebitNotesWithInventoryFormWorksOutTheAmountOfATypedDiscount()
        {
            var input = Sheet("DNWithInventorySheet.xlsx", "RowId,Voucher_Type,DN_Date,DN_Number,Supplier_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount",
                new object[] { 1, "Debit Note", April(15), "A" + Number, "Sharma Suppliers", "LED Monitor 24in", 1, 100, "Nos", 100 });
            using (var form = Screen<DebitNotesWithInventoryForm>("debitNotesWithInventorySpreadSheet", input))
            {
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "debitNotesWithInventorySpreadSheet").ActiveSheet;
                // Finds a column by its header in row 2, searching only the sheet's used columns;
                // First throws if the header is absent.
                int Column(string header) => Enumerable.Range(1, sheet.UsedRange.LastColumn).First(c => sheet.Range[2, c].Value == header);
                Find<Syncfusion.Windows.Forms.Tools.CheckBoxAdv>(form, "cbRunTimeChecks").CheckState = CheckState.Checked;
                // Typing the discount into the empty cell raises no dialog when run-time checks
                // are on.
                Assert.Empty(Dismissing(() => sheet.Range[3, Column("Discount")].Value = "10"));
                // An amount of 100 less the typed discount of 10 gives 90.
                Assert.Equal(90m, decimal.Parse(sheet.Range[3, Column("Inventory_Amount")].Value));
                // The only data row, row 3, is still flagged by Verify after the discount is
                // applied.
                Assert.Contains(Verify(form, "debitNotesWithInventorySpreadSheet").Flags, f => f.Row == 3);
                // The error message shown must be that row's own, not the message that there are
                // no errors left.
                Assert.DoesNotContain("There are no more validation errors.", Dismissing(() => Call(form, "ShowValidationErrorMessage")));
            }
        }

        /// <summary>A receipt, one whose cost centre Tally lacks (a typing slip) and a payment, from HDFC Bank.</summary>
        private void BankJob<T>(string baseSheet, string columns, Func<string, int, int, string, object[]> row) where T : Form
        {
            // Receipt R of 10020 and X of 835 go to cost centres; X's Head Ofice does not match
            // Head Office, and payment P of 4175 has no cost centre.
            var input = Sheet(baseSheet, columns, row("R" + Number, 10020, 0, "Head Office"), row("X" + Number, 835, 0, "Head Ofice"), row("P" + Number, 0, 4175, null));
            using (var form = Screen<T>("bankOrCashSpreadSheet", null))
            {
                var bank = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(form, "multiColumnBankNameComboBox");
                // Picks HDFC Bank by its position among the combo's ledgers before the sheet is
                // opened, so the rows are read against that bank.
                bank.SelectedIndex = bank.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "bankOrCashSpreadSheet").Open(input);
                var (passed, flags) = Verify(form, "bankOrCashSpreadSheet");
                Assert.False(passed);
                // X is the second data row, sheet row 4, and is flagged for its cost centre.
                Assert.Contains((4, "Kindly select valid cost centre name."), flags);
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "bankOrCashSpreadSheet", 4));
            }
            Assert.Contains("R" + Number, Vouchers("Receipt"));
            Assert.Contains("P" + Number, Vouchers("Payment"));
            // X is looked for with an empty voucher type as well as among receipts and payments.
            Assert.DoesNotContain("X" + Number, Vouchers(""));
        }

        [Fact]
        public void BankOrCashFormFlagsUnknownCostCentreAndUploadsTheGoodRows() => BankJob<BankOrCashForm>("BankOrCashSheet.xlsx",
            "Date,Ledger_Name,Narration,Receipt/Deposit,Payment/Withdrawal,Cost_Centre",
            (narration, receipt, payment, centre) => new object[] { April(18), receipt > 0 ? "Mehta Electronics" : "Sharma Suppliers", narration, receipt > 0 ? (object)receipt : null, payment > 0 ? (object)payment : null, centre });

        [Fact]
        public void BankOrCashSettlementForm() => BankJob<BankOrCashSettlementForm>("BankOrCashSheet.xlsx",
            "Date,Ledger_Name,Narration,Receipt/Deposit,Payment/Withdrawal,Cost_Centre",
            (narration, receipt, payment, centre) => new object[] { April(18), receipt > 0 ? "Mehta Electronics" : "Sharma Suppliers", narration, receipt > 0 ? (object)receipt : null, payment > 0 ? (object)payment : null, centre });

        /// <summary>The receipt of $120 = ₹10,020 reads back with both figures on both its lines.</summary>
        [Fact]
        public void BankOrCashWithForeignCurrencyForm()
        {
            BankJob<BankOrCashWithForeignCurrencyForm>("BankOrCashWithCurrencySheet.xlsx",
                "Date,Ledger_Name,Narration,Foreign Currency Symbol,Receipt/Deposit_Foreign Currency,Payment/Withdrawal_Foreign Currency,Receipt/Deposit_Local Currency,Payment/Withdrawal_Local Currency,Cost_Centre",
                (narration, receipt, payment, centre) => new object[] { April(18), receipt > 0 ? "Mehta Electronics" : "Sharma Suppliers", narration, "$",
                    receipt > 0 ? (object)(receipt / 83.5m) : null, payment > 0 ? (object)(payment / 83.5m) : null, receipt > 0 ? (object)receipt : null, payment > 0 ? (object)payment : null, centre });
            var receipt = Voucher("Receipt", v => (string)v.Element("NARRATION") == "R" + Number);
            // Ordinal order puts the $ line before the - line, since $ has the lower character
            // code.
            Assert.Equal(new[] { "$120.00 = 10020.00", "-$120.00 = -10020.00" }, receipt.Descendants("AMOUNT").Select(a => a.Value).OrderBy(a => a, StringComparer.Ordinal));
        }
    }
}
