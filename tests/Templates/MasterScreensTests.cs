/*
 * Drives the master-creation screens through the ScreenJob helpers and then reads the results back
 * through the data layer and Tally. The sheet test fills the import screen from a generated
 * workbook, verifies it and uploads it. The other tests build each screen from a list of masters
 * and pass it to Create, which shows the screen, runs an optional edit and then clicks Create.
 * Each test checks the per-row statuses first, then confirms that the new masters exist with their
 * unit and group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using DataLayer;
using JaldeTix;
using Syncfusion.WinForms.DataGrid;
using Xunit;

using static Tests.Screen;
namespace Tests.Templates
{
    /// <summary>
    /// The screens that create masters in Tally: the stock item sheet (verify, upload) and the screens the
    /// voucher screens open for missing ledgers, units and stock items, each given one master Tally already holds.
    /// </summary>
    [Collection("LocalDb")]
    public class MasterScreensTests : ScreenJob
    {
        [Fact]
        public void MasterDataInventoryImportForm()
        {
            // The header row comes first, so the three data rows fall on sheet rows 2 to 4.
            var input = Sheet("MasterDataInventoryImportSheet.xlsx", "RowId,Name,StockGroup,Unit,IsGSTApplicable,SupplyType,GSTRate(%),HSNCode",
                new object[] { 1, "Tablet " + Number, "Electronics", "Nos", "\u0004 Applicable", "Goods", 18, "8471" },
                new object[] { 2, "LED Monitor 24in", "Electronics", "Nos", "\u0004 Applicable", "Goods", 18, "8528" },
                new object[] { 3, "Stylus " + Number, "Accessories", "Box", "\u0004 Applicable", "Goods", 18, "8473" });
            using (var form = Screen<MasterDataInventoryImportForm>("masterDataInventorySpreadSheet", input))
            {
                var (passed, flags) = Verify(form, "masterDataInventorySpreadSheet");
                Assert.False(passed);
                // Distinct collapses several flags on one row, so the assertion holds only if
                // every flag is on row 4.
                Assert.Equal(new[] { 4 }, flags.Select(f => f.Row).Distinct());
                // Only two of the three rows come back as "Uploaded".
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "masterDataInventorySpreadSheet", 4));
            }
            // The masters are read back from the store, so the test checks the unit and group that
            // were saved as well as the status.
            var items = new InventoryDL().GetAllInventories();
            Assert.Contains(items, s => s.Name == "Tablet " + Number && s.BaseUnits == "Nos" && s.Parent == "Electronics");
            Assert.Contains(items, s => s.Name == "Stylus " + Number && s.BaseUnits == "Box" && s.Parent == "Accessories");
        }

        /// <summary>Opens the screen with the masters, lets the user edit them and creates them.</summary>
        private static void Create(Form form, Action edit = null)
        {
            // The using block disposes the form even when a step throws, so callers must read any
            // state they need before this returns.
            using (form)
            {
                // The screen is shown before the edit so that its grid and editing controls exist.
                Dismissing(form.Show);
                edit?.Invoke();
                // The click handler is invoked by name, with the form as sender, in place of a
                // real button press.
                Dismissing(() => Call(form, "btnCreate_Click", form, EventArgs.Empty));
            }
        }

        [Fact]
        public void CreateNewLedgerForm()
        {
            // The first of the three dependencies is not needed here.
            var (_, uiHelper, metadata) = Dependencies();
            var ledgers = new List<LedgerCreation>
            {
                new LedgerCreation { Name = "Rao & Sons " + Number, Parent = "Sundry Debtors", PartyGSTIN = "29AAACR1234A1Z5" },
                new LedgerCreation { Name = "Mehta Electronics", Parent = "Sundry Debtors" },
                new LedgerCreation { Name = "Packing " + Number, Parent = "Direct Expenses" },
            };
            Create(new CreateNewLedgerForm(uiHelper, metadata, ledgers));
            // Statuses are compared by position, so the middle ledger must be the one that fails.
            Assert.Equal(new[] { "Created", "Failed", "Created" }, ledgers.Select(l => l.Status));
            var all = new LedgerDL().GetAllLedgers();
            Assert.Contains(all, l => l.Name == "Rao & Sons " + Number && l.Parent == "Sundry Debtors");
            Assert.Contains(all, l => l.Name == "Packing " + Number && l.Parent == "Direct Expenses");
        }

        [Fact]
        public void CreateNewUnitForm()
        {
            var (_, uiHelper, metadata) = Dependencies();
            var units = new List<UnitCreation>
            {
                new UnitCreation { Name = "P" + Number, FormalName = "Pairs" },
                new UnitCreation { Name = "Nos", FormalName = "Numbers" },
                new UnitCreation { Name = "D" + Number, FormalName = "Dozens" },
            };
            Create(new CreateNewUnitForm(uiHelper, metadata, units));
            Assert.Equal(new[] { "Created", "Failed", "Created" }, units.Select(u => u.Status));
            // Only the "D" unit is looked up in the store.
            Assert.Contains("D" + Number, new InventoryDL().GetAllUnits());
        }

        [Fact]
        public void CreateInventoryForm()
        {
            var (_, uiHelper, metadata) = Dependencies();
            var items = new List<StockItem> { new StockItem("Tablet " + Number, "Nos", null, 18), new StockItem("HDMI Cable", "Box", null, 18), new StockItem("Stylus " + Number, "Nos", null, 18) };
            var form = new CreateInventoryForm(uiHelper, metadata, items, new List<string>());
            // The list is taken before Create disposes the form, so its statuses can still be
            // checked afterwards.
            var created = Field<List<InventoryCreation>>(form, "<MissingInventories>k__BackingField");
            Create(form, () =>
            {
                // The user opens the stylus's stock group drop-down and picks one.
                var grid = Field<SfDataGrid>(form, "missingInventoryGrid");
                ((DataGridView)grid).CurrentCell = grid.Rows[2].Cells["StockGroup"];
                grid.BeginEdit(true);
                var list = (ComboBox)grid.EditingControl;
                // The entry is chosen by its displayed text rather than by a fixed position.
                list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Accessories");
                // Ending the edit commits the choice to the row before Create runs.
                grid.EndEdit();
            });
            Assert.Equal(new[] { "Created", "Failed", "Created" }, created.Select(i => i.Status));
            Assert.Contains(new InventoryDL().GetAllInventories(), s => s.Name == "Stylus " + Number && s.BaseUnits == "Nos" && s.Parent == "Accessories");
            // Single requires exactly one matching row in Tally; a new item should have a zero
            // opening balance, value and rate in Nos.
            Assert.Equal(new object[] { "0 Nos", 0m, "0/Nos" },
                Migration.MigrationScreens.Tally("SELECT `$OpeningBalance`, `$OpeningValue`, `$OpeningRate` FROM StockItem WHERE `$Name` = ?", "Tablet " + Number).Single());
        }
    }
}
