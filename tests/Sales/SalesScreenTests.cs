using JaldeTix;
using Xunit;

namespace Tests.Sales
{
    /// <summary>The sales side's Excel to Tally screens, run against the Tally stand-in.</summary>
    [Collection("LocalDb")]
    public class SalesScreenTests : ScreenJob
    {
        protected override string[] Parties => new[] { "Mehta Electronics", "Mehta Electronix", "Kumar Stores" };

        [Fact]
        public void SalesForm() => Job<SalesForm>("salesSpreadSheet", "SalesSheet.xlsx",
            "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales>Sales @ 18%,CGST,SGST,Round Off,Total", "Sales",
            (id, number, party) => new object[] { id, "Sales", April(15), number, party, 100, 9, 9, 0, 118 });

        [Fact]
        public void SalesWithInventoryForm() => Job<SalesWithInventoryForm>("salesWithInventorySpreadSheet", "SalesWithInventorySheet.xlsx",
            "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total", "Sales",
            (id, number, party) => new object[] { id, "Sales", April(15), number, party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 });

        [Fact]
        public void SalesWithInventoryWithBatchForm() => Job<SalesWithInventoryWithBatchForm>("salesWithInventoryWithBatchSpreadSheet", "SalesWithInventoryWithBatchSheet.xlsx",
            "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Batch_Number,Godown_Name,Inventory_Amount,CGST,SGST,Round Off,Total", "Sales",
            (id, number, party) => new object[] { id, "Sales", April(15), number, party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", "B1", "Main Location", 100, 9, 9, 0, 118 });

        [Fact]
        public void CreditNotesForm() => Job<CreditNotesForm>("creditNotesSpreadSheet", "CreditNoteSheet.xlsx",
            "RowId,Voucher_Type,CN_Date,CN_Number,Invoice_Date,Invoice_Number,Nature_of_Return,Customer_Name,Sales>Sales @ 18%,CGST,SGST,Round Off,Total", "Credit Note",
            (id, number, party) => new object[] { id, "Credit Note", April(15), number, April(14), "S" + number, "01-Sales Return", party, 100, 9, 9, 0, 118 });

        [Fact]
        public void CreditNotesWithInventoryForm() => Job<CreditNotesWithInventoryForm>("creditNotesWithInventorySpreadSheet", "CNWithInventorySheet.xlsx",
            "RowId,Voucher_Type,CN_Date,CN_Number,Original_Invoice_Date,Original_Invoice_Number,Nature_of_Return,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total", "Credit Note",
            (id, number, party) => new object[] { id, "Credit Note", April(15), number, April(14), "S" + number, "01-Sales Return", party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 });
    }
}
