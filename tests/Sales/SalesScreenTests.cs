using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Xunit;
using static Tests.Screen;

namespace Tests.Sales
{
    /// <summary>The sales side's Excel to Tally screens, run against the Tally stand-in.</summary>
    [Collection("LocalDb")]
    public class SalesScreenTests : ScreenJob
    {
        /// <summary>
        /// Order matters: Job gives index 0, 1 and 2 to invoices A, B and C. Only the second, a
        /// misspelling of the first, is expected to be flagged and kept out of Tally.
        /// </summary>
        protected override string[] Parties => new[] { "Mehta Electronics", "Mehta Electronix", "Kumar Stores" };

        /// <summary>
        /// The "Sales&gt;Sales @ 18%" entry renames the Sales header to the ledger name. Each row's
        /// total of 118 is 100 plus CGST 9 plus SGST 9, with no round off.
        /// </summary>
        [Fact]
        public void SalesForm() => Job<SalesForm>("salesSpreadSheet", "SalesSheet.xlsx",
            "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales>Sales @ 18%,CGST,SGST,Round Off,Total", "Sales",
            (id, number, party) => new object[] { id, "Sales", April(15), number, party, 100, 9, 9, 0, 118 });

        private const string InventoryColumns = "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total";
        /// <summary>
        /// Shared by the Job run and the later single-row upload; the amount of 100 is quantity 1
        /// at rate 100.
        /// </summary>
        private static object[] InventoryRow(int id, string number, string party) => new object[] { id, "Sales", April(15), number, party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 };

        /// <summary>Then, with the company template switched off, an upload still leaves the saved company template without data rows; and the sheet written for invoices too many for the grid keeps their expenses.</summary>
        [Fact]
        public void SalesWithInventoryForm()
        {
            Job<SalesWithInventoryForm>("salesWithInventorySpreadSheet", "SalesWithInventorySheet.xlsx", InventoryColumns, "Sales", InventoryRow);
            using (var form = Screen<SalesWithInventoryForm>("salesWithInventorySpreadSheet", null))
            {
                Find<ToggleButton>(form, "toggleResetButton").ToggleState = ToggleButtonState.Inactive;
                // Only invoice D is written, with the first party, so it sits directly under the
                // base sheet's rows with nothing to flag.
                Field<Spreadsheet>(form, "salesWithInventorySpreadSheet").Open(Sheet("SalesWithInventorySheet.xlsx", InventoryColumns, InventoryRow(4, "D" + Number, Parties[0])));
                // Row 50 lies beyond the data, so deleting it keeps invoice D, and exactly one
                // status is expected.
                Assert.Equal(new[] { "Uploaded" }, Upload(form, "salesWithInventorySpreadSheet", 50));
            }
            // Single fails unless exactly one saved template of that name exists anywhere under
            // the application data folder.
            var template = Directory.GetFiles(Path.Combine(Root, "PririRaApp", "Template"), "SalesWithInventory.xlsx", SearchOption.AllDirectories).Single();
            // A last used row of 2 means only the sheet's header rows were saved, with no invoice
            // data.
            Assert.Equal(2, new ExcelEngine().Excel.Workbooks.Add(template).Worksheets[0].UsedRange.LastRow);
            using (var form = Screen<SalesWithInventoryForm>("salesWithInventorySpreadSheet", null))
            {
                // Adding an entity straight to the screen's list stands for invoices too many for
                // the grid. Its Freight expense of 50 should appear as a column of the written
                // sheet.
                Field<List<SalesWithInventoryEntity>>(form, "SalesWithInventoryEntities").Add(new SalesWithInventoryEntity { ExpenseEntities = { new ExpenseEntity { ExpenseLedgerName = "Freight", ExpenseAmount = 50 } } });
                Assert.Equal("50", ImportSheetRow(form)["Freight"]);
            }
        }

        /// <summary>Then the sheet written for invoices too many for the grid keeps each one's batch, godown, dates and expenses.</summary>
        [Fact]
        public void SalesWithInventoryWithBatchForm()
        {
            Job<SalesWithInventoryWithBatchForm>("salesWithInventoryWithBatchSpreadSheet", "SalesWithInventoryWithBatchSheet.xlsx",
                "RowId,Voucher_Type,Invoice_Date,Invoice_Number,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Batch_Number,Godown_Name,Inventory_Amount,CGST,SGST,Round Off,Total", "Sales",
                (id, number, party) => new object[] { id, "Sales", April(15), number, party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", "B1", "Main Location", 100, 9, 9, 0, 118 });
            using (var form = Screen<SalesWithInventoryWithBatchForm>("salesWithInventoryWithBatchSpreadSheet", null))
            {
                Field<List<SalesWithInventoryWithBatchEntity>>(form, "SalesWithInventoryWithBatchEntities").Add(new SalesWithInventoryWithBatchEntity { BatchNumber = "B1", GodownName = "Main Location",
                    MfgDate = April(1), ExpiryDate = April(30), ExpenseEntities = { new ExpenseEntity { ExpenseLedgerName = "Freight", ExpenseAmount = 50 } } });
                var row = ImportSheetRow(form);
                // Dates are expected in dd-MMM-yy form, so April(1) reads as 01-Apr-24.
                Assert.Equal(new[] { "B1", "Main Location", April(1).ToString("dd-MMM-yy"), April(30).ToString("dd-MMM-yy"), "50" },
                    new[] { row["Batch_Number"], row["Godown_Name"], row["Mfg_Date"], row["Expiry_Date"], row["Freight"] });
            }
        }

        private const string CreditNoteColumns = "RowId,Voucher_Type,CN_Date,CN_Number,Invoice_Date,Invoice_Number,Nature_of_Return,Customer_Name,Sales>Sales @ 18%,CGST,SGST,Round Off,Total";
        /// <summary>
        /// The note is dated the 15th against an invoice of the 14th, whose number is the note
        /// number with an S in front.
        /// </summary>
        private static object[] CreditNoteRow(int id, string number, string party) => new object[] { id, "Credit Note", April(15), number, April(14), "S" + number, "01-Sales Return", party, 100, 9, 9, 0, 118 };

        /// <summary>
        /// Then, on this screen and its e-commerce twin: with a tax column naming a ledger Tally lacks, agreeing to create the
        /// missing ledgers offers that tax ledger; and verify reads a customer name and note number typed with spaces trimmed.
        /// </summary>
        [Fact]
        public void CreditNotesForm()
        {
            Job<CreditNotesForm>("creditNotesSpreadSheet", "CreditNoteSheet.xlsx", CreditNoteColumns, "Credit Note", CreditNoteRow);
            CreditNoteChecks<CreditNotesForm>();
            // The e-commerce screen is checked with the same spreadsheet field name and the same
            // constructor arguments.
            CreditNoteChecks<JaldeTix.ECommerce.CreditNotesForm>();
        }

        /// <summary>
        /// T needs the constructor taking the file utility, UI helper and metadata, because Screen
        /// creates it through Activator.
        /// </summary>
        private void CreditNoteChecks<T>() where T : Form
        {
            // Number makes the ledger name new to Tally on each run.
            var tax = "CGST " + Number;
            using (var form = Screen<T>("creditNotesSpreadSheet", Sheet("CreditNoteSheet.xlsx", CreditNoteColumns.Replace(",CGST,", ",CGST>" + tax + ","), CreditNoteRow(4, "D" + Number, Parties[0]))))
            {
                // The dialog titled Missing Ledger is answered Yes, which is expected to leave a
                // CreateNewLedgerForm open.
                Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Call(form, "PopulateResultDataTableAndValidateData", false), "Missing Ledger"));
                // The ledger is expected upper-cased and placed under Duties & Taxes; the using
                // closes that form afterwards.
                using (var create = Application.OpenForms.OfType<CreateNewLedgerForm>().Last())
                    Assert.Contains((List<LedgerCreation>)Call(create, "get_MissingLedgers"), l => l.Name == tax.ToUpper() && l.Parent == "Duties & Taxes");
            }
            // The note number and the party are padded with spaces on both sides.
            using (var form = Screen<T>("creditNotesSpreadSheet", Sheet("CreditNoteSheet.xlsx", CreditNoteColumns, CreditNoteRow(5, " E" + Number + " ", " " + Parties[0] + " "))))
            {
                // This call passes true, where Job's verify passes false; every dialog it opens is
                // closed.
                Dismissing(() => Call(form, "PopulateResultDataTableAndValidateData", true));
                var row = Field<DataTable>(form, "ResultDataTable").Rows[0];
                // The result table must hold both values without their padding.
                Assert.Equal(new object[] { Parties[0], "E" + Number }, new[] { row["Customer_Name"], row["CN_Number"] });
            }
        }

        /// <summary>
        /// Credit notes with inventory name the invoice columns Original_Invoice_Date and
        /// Original_Invoice_Number and run only the shared Job.
        /// </summary>
        [Fact]
        public void CreditNotesWithInventoryForm() => Job<CreditNotesWithInventoryForm>("creditNotesWithInventorySpreadSheet", "CNWithInventorySheet.xlsx",
            "RowId,Voucher_Type,CN_Date,CN_Number,Original_Invoice_Date,Original_Invoice_Number,Nature_of_Return,Customer_Name,Sales_Ledger_Name,Inventory_Name,Inventory_Qty,Inventory_Rate,Inventory_UOM,Inventory_Amount,CGST,SGST,Round Off,Total", "Credit Note",
            (id, number, party) => new object[] { id, "Credit Note", April(15), number, April(14), "S" + number, "01-Sales Return", party, "Sales @ 18%", "LED Monitor 24in", 1, 100, "Nos", 100, 9, 9, 0, 118 });
    }
}
