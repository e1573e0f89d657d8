using System.Linq;
using Xunit;
using static Tests.Screen;

namespace Tests.Template
{
    /// <summary>The by-column templates: every file column that no field is mapped to is a ledger.</summary>
    public partial class TemplateJobTests
    {
        /// <summary>
        /// Row B has an empty Customer Name, which raises the single note; {n} in each invoice
        /// number becomes Number, so each run posts fresh vouchers.
        /// </summary>
        [Fact]
        public void SalesByColumnTemplate() => Assert.Equal(new[] { "Kindly select valid customer name." }, Run("btnSalesByColumnFromTemplate", "Sales", new[] {
            "Voucher Type,Invoice Date,Invoice Number,Customer Name,Sales @ 18%,CGST,SGST",
            "Sales,2024-04-15,A{n},Mehta Electronics,100,9,9", "Sales,2024-04-16,B{n},,100,9,9" }));

        /// <summary>
        /// Only the count of notes is checked here, not their text.
        /// </summary>
        [Fact]
        public void PurchaseByColumnTemplate() => Assert.Single(Run("btnPurchaseByColumnFromTemplate", "Purchase", new[] {
            "Voucher Type,Invoice Date,Invoice Number,Supplier Name,Purchase @ 18%,CGST,SGST",
            "Purchase,2024-04-15,A{n},Sharma Suppliers,100,9,9", "Purchase,2024-04-16,B{n},,100,9,9" }));

        [Fact]
        public void CreditNotesByColumnTemplate() => Assert.Single(Run("btnCreditNotesByColumnFromTemplate", "Credit Note", new[] {
            "Voucher Type,Credit Note Date,Credit Note Number,Invoice Date,Invoice Number,Customer Name,Nature of Return,Sales @ 18%,CGST,SGST",
            "Credit Note,2024-04-20,A{n},2024-04-10,S/1,Mehta Electronics,01-Sales Return,100,9,9", "Credit Note,2024-04-21,B{n},2024-04-10,S/1,,01-Sales Return,100,9,9" }));

        /// <summary>
        /// The Nature of Return column holds 01-Sales Return here too, and the empty Supplier Name
        /// on row B gives the supplier note.
        /// </summary>
        [Fact]
        public void DebitNotesByColumnTemplate() => Assert.Equal(new[] { "Kindly select valid supplier name." }, Run("btnDebitNotesByColumnFromTemplate", "Debit Note", new[] {
            "Voucher Type,Debit Note Date,Debit Note Number,Invoice Date,Invoice Number,Supplier Name,Nature of Return,Purchase @ 18%,CGST,SGST",
            "Debit Note,2024-04-20,A{n},2024-04-05,P/1,Sharma Suppliers,01-Sales Return,100,9,9", "Debit Note,2024-04-21,B{n},2024-04-05,P/1,,01-Sales Return,100,9,9" }));

        /// <summary>Voucher A, as the stand-in holds it, has each of these ledger lines ("ledger amount").</summary>
        private void AssertLinesOfA(string voucherType, params string[] lines)
        {
            // Picks voucher A by its number and pairs each ledger name with the AMOUNT beside it,
            // giving strings such as "CGST 810.00".
            var held = Voucher(voucherType, v => (string)v.Element("VOUCHERNUMBER") == "A" + Number)
                .Descendants("LEDGERNAME").Select(l => l.Value + " " + (string)l.Parent.Element("AMOUNT")).ToList();
            // Each expected line must be held; any further lines the voucher holds are not
            // checked.
            Assert.All(lines, line => Assert.Contains(line, held));
        }

        // Voucher A debits two ledgers against one credit, so its second debit line needs a second pair of columns.
        [Fact]
        public void JournalByColumnTemplate()
        {
            // Voucher A sums to 1250 + 300 - 1550 = 0, while B sums to 100 - 90 = 10 with its
            // Freight Charges cell empty, so B is the one flagged.
            Assert.Single(Run("btnJournalByColumnTemplate", "Journal", new[] {
                "Voucher Number,Transaction Date,Narration,Office Supplies,Freight Charges,HDFC Bank",
                "A{n},2024-04-15,supplies and freight,1250,300,-1550", "B{n},2024-04-16,unbalanced,100,,-90" }));
            AssertLinesOfA("Journal", "Office Supplies -1250.00", "Freight Charges -300.00", "HDFC Bank 1550.00");
        }

        // Voucher B is one line without its ledger: the screen flags the ledger and the balance on that line, so the whole voucher stays out.
        [Fact]
        public void JournalByRowTemplate() => Assert.Equal(new[] { "Kindly select valid ledger name.", "Sum Of Credit and Debit Amount should be 0." }, Run("btnJournalByRowTempate", "Journal", new[] {
            "Voucher Number,Transaction Date,Ledger Name,Debit,Credit,Narration",
            "A{n},2024-04-15,Freight Charges,100,,freight", "A{n},2024-04-15,Cash,,100,freight", "B{n},2024-04-16,,100,,no ledger" }));

        // The item templates carry a charge column, a ledger that is no tax, counted in the invoice's total.
        [Fact]
        public void SalesWithInventoryByColumnTemplate()
        {
            // Row B leaves Sales Ledger Name empty; row A totals 9000 + 500 + 810 + 810 = 11120.
            Assert.Single(Run("btnSalesWithInventoryByColumnFromTemplate", "Sales", new[] {
                "Voucher Type,Invoice Date,Invoice Number,Customer Name,Sales Ledger Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Other Charges,CGST,SGST",
                "Sales,2024-04-15,A{n},Mehta Electronics,Sales @ 18%,LED Monitor 24in,1,9000,Nos,9000,500,810,810",
                "Sales,2024-04-16,B{n},Mehta Electronics,,LED Monitor 24in,1,9000,Nos,9000,500,810,810" }));
            // The party line carries the whole invoice, -11120.00, while the charge and tax lines
            // are held positive; the SGST line is not checked.
            AssertLinesOfA("Sales", "Mehta Electronics -11120.00", "Other Charges 500.00", "CGST 810.00");
        }

        [Fact]
        public void PurchaseWithInventoryByColumnTemplate()
        {
            // Ten Wireless Keyboards at 900 give the 9000; with 500 freight and 810 each of CGST
            // and SGST, the invoice again totals 11120.
            Assert.Single(Run("btnPurchaseWithInventoryByColumnFromTemplate", "Purchase", new[] {
                "Voucher Type,Invoice Date,Invoice Number,Supplier Name,Purchase Ledger Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Freight Charges,CGST,SGST",
                "Purchase,2024-04-15,A{n},Sharma Suppliers,Purchase @ 18%,Wireless Keyboard,10,900,Nos,9000,500,810,810",
                "Purchase,2024-04-16,B{n},Sharma Suppliers,,Wireless Keyboard,10,900,Nos,9000,500,810,810" }));
            // A purchase holds signs opposite to a sale: supplier 11120.00, freight -500.00, CGST
            // -810.00.
            AssertLinesOfA("Purchase", "Sharma Suppliers 11120.00", "Freight Charges -500.00", "CGST -810.00");
        }

        [Fact]
        public void SalesWithInventoryWithBatchByColumnTemplate()
        {
            // The batch variant adds Batch Number and Godown Name, B1 at Main Location; the
            // amounts and the gap on row B match the plain inventory sale.
            Assert.Single(Run("btnSalesWithInventoryWithBatchByColumnFromTemplate", "Sales", new[] {
                "Voucher Type,Invoice Date,Invoice Number,Customer Name,Sales Ledger Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Batch Number,Godown Name,Other Charges,CGST,SGST",
                "Sales,2024-04-15,A{n},Mehta Electronics,Sales @ 18%,LED Monitor 24in,1,9000,Nos,9000,B1,Main Location,500,810,810",
                "Sales,2024-04-16,B{n},Mehta Electronics,,LED Monitor 24in,1,9000,Nos,9000,B1,Main Location,500,810,810" }));
            AssertLinesOfA("Sales", "Mehta Electronics -11120.00", "Other Charges 500.00", "CGST 810.00");
        }

        [Fact]
        public void PurchaseWithInventoryWithBatchByColumnTemplate()
        {
            // The figures match the plain inventory purchase, with batch B1 held at Main Location.
            Assert.Single(Run("btnPurchaseWithInventoryWithBatchByColumnFromTemplate", "Purchase", new[] {
                "Voucher Type,Invoice Date,Invoice Number,Supplier Name,Purchase Ledger Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Batch Number,Godown Name,Freight Charges,CGST,SGST",
                "Purchase,2024-04-15,A{n},Sharma Suppliers,Purchase @ 18%,Wireless Keyboard,10,900,Nos,9000,B1,Main Location,500,810,810",
                "Purchase,2024-04-16,B{n},Sharma Suppliers,,Wireless Keyboard,10,900,Nos,9000,B1,Main Location,500,810,810" }));
            AssertLinesOfA("Purchase", "Sharma Suppliers 11120.00", "Freight Charges -500.00", "CGST -810.00");
        }
    }
}
