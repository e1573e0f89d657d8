/*
 * Runs each journal import screen through one job. The job opens the screen on a base sheet of
 * three vouchers and verifies it. It expects the second voucher's misspelt ledger to be flagged on
 * a given row, takes that voucher's rows out and uploads. It then reads the journal vouchers back
 * and looks for numbers A, C and not B. Lines builds the by-row layout (a debit line, a credit
 * line and a blank row per voucher), while the by-column layout puts each voucher on one row. The
 * inventory test also checks runtime checks and the Status column after a column insert.
 */
using System.Linq;
using JaldeTix;
using Xunit;

using static Tests.Screen;

namespace Tests.Journal
{
    /// <summary>The journal screens: three vouchers, the second naming a ledger Tally lacks (a typing slip).</summary>
    [Collection("LocalDb")]
    public class JournalScreenTests : ScreenJob
    {
        /// <summary>
        /// flaggedRow is where verify must flag voucher B, and rowsTakenOut is passed to Upload
        /// with it. By row, A fills rows 3 to 5, so B starts at row 6 and spans 3 rows; by column,
        /// B is the single row 4.
        /// </summary>
        private void Job<T>(string spreadsheet, string baseSheet, string columns, int flaggedRow, int rowsTakenOut, params object[][] rows) where T : System.Windows.Forms.Form
        {
            using (var form = Screen<T>(spreadsheet, Sheet(baseSheet, columns, rows)))
            {
                var (passed, flags) = Verify(form, spreadsheet);
                Assert.False(passed);
                Assert.Contains((flaggedRow, "Ledger does not exists in tally."), flags);
                // Rows with an empty status are skipped, and every other row must read Uploaded.
                Assert.All(Upload(form, spreadsheet, flaggedRow, rowsTakenOut).Where(s => s != ""), status => Assert.Equal("Uploaded", status));
            }
            // The run's Number suffix keeps A, B and C from earlier runs from matching.
            var vouchers = Vouchers("Journal");
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }

        /// <summary>A voucher's two lines, then the blank row that ends it.</summary>
        private object[][] Lines(int id, string number, string debit, string credit, int amount) => new[]
        {
            new object[] { id, "Journal", April(22), number, debit, amount, null, "J " + number },
            new object[] { id, "Journal", April(22), number, credit, null, amount, "J " + number },
            new object[8],
        };

        /// <summary>
        /// Voucher B's "Freight Charge" lacks the final s and is the ledger verify must flag.
        /// </summary>
        [Fact]
        public void JournalByRowForm() => Job<JournalByRowForm>("journalSpreadSheet", "JournalByRow.xlsx",
            "RowId,Voucher_Type,Date,Voucher_Number,Ledger_Name,Debit_Amount,Credit_Amount,Narration", 6, 3,
            Lines(1, "A" + Number, "Freight Charges", "Cash", 40).Concat(Lines(2, "B" + Number, "Freight Charge", "Cash", 50))
                .Concat(Lines(3, "C" + Number, "Freight Charges", "HDFC Bank", 60)).ToArray());

        [Fact]
        public void JournalByColumnForm() => Job<JournalByColumnForm>("journalSpreadSheet", "JournalByColumn.xlsx",
            "RowId,Voucher_Type,Date,Voucher_Number,Debit_Ledger_Name_1,Debit_Amount_1,Credit_Ledger_Name_1,Credit_Amount_1,Narration", 4, 1,
            new object[] { 1, "Journal", April(22), "A" + Number, "Freight Charges", 40, "Cash", 40, "first" },
            new object[] { 2, "Journal", April(22), "B" + Number, "Freight Charge", 50, "Cash", 50, "typo" },
            new object[] { 3, "Journal", April(22), "C" + Number, "Freight Charges", 60, "HDFC Bank", 60, "third" });

        /// <summary>Also: with runtime checks on, a ledger Tally lacks typed into an empty cell of a one-sheet file is flagged at once, and after a column is inserted an edit finds the moved Status column.</summary>
        [Fact]
        public void JournalWithInventoryByRowForm()
        {
            // Only each voucher's first line gets the six inventory cells; the credit line and
            // blank row get six nulls, so every row has 14 cells. B's ledger "Purchase @ 18" lacks
            // the percent sign.
            Job<JournalWithInventoryByRowForm>("journalWithInventorySpreadSheet", "JournalWithInventoryByRow.xlsx",
            "RowId,Voucher_Type,Date,Voucher_Number,Ledger_Name,Debit_Amount,Credit_Amount,Narration,Inventory_Name,Godown_Name,Inventory_Qty,Inventory_UOM,Inventory_Rate,Inventory_Amount", 6, 3,
            new[] { "A", "B", "C" }.SelectMany((letter, i) => Lines(i + 1, letter + Number, letter == "B" ? "Purchase @ 18" : "Purchase @ 18%", "Sharma Suppliers", 100)
                .Select((line, l) => l == 0 ? line.Concat(new object[] { "LED Monitor 24in", "Main Location", 1, "Nos", 100, 100 }).ToArray() : line.Concat(new object[6]).ToArray())).ToArray());
            using (var form = Screen<JournalWithInventoryByRowForm>("journalWithInventorySpreadSheet", Sheet("JournalWithInventoryByRow.xlsx", "RowId", new object[] { 1 })))
            {
                Field<System.Windows.Forms.CheckBox>(form, "cbRunTimeChecks").CheckState = System.Windows.Forms.CheckState.Checked;
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "journalWithInventorySpreadSheet").ActiveSheet;
                // With runtime checks on, typing the ledger must bring up nothing to dismiss yet
                // still leave the comment on the cell.
                Assert.Empty(Dismissing(() => sheet.Range[3, 5].Value = "Freight Charge"));
                Assert.Equal("Ledger does not exists in tally.", sheet.Range[3, 5].Comment?.Text);
                // The insert at column 5 pushes the edited cell and the Status column one place
                // right.
                sheet.InsertColumn(5);
                // The end-edit handler is called for row 3, column 6, the edited cell's place
                // after the shift.
                Dismissing(() => Call(form, "ActiveGrid_CurrentCellEndEdit", null, new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs(new Syncfusion.Windows.Forms.CellGrid.ScrollAxis.RowColumnIndex(3, 6))));
                // statusColumnIndex must now point at the header reading Status, so the edit has
                // to find the moved column again.
                Assert.Equal("Status", sheet.Range[1, Field<int>(form, "statusColumnIndex")].DisplayText);
            }
        }
    }
}
