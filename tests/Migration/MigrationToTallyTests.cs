/*
 * Runs the Zoho and QuickBooks migrations into Tally from their hub screens, as a user would. The
 * flow is: click a migration button, read the import form's spreadsheet, run its validation, edit
 * cells and upload. The test then reads back what Tally holds, through LedgerDL or a Tally query.
 * Spreadsheet data rows start at sheet row 3, so a row found at position i in the Rows list is
 * addressed as 3 + i. Names get the run's Number appended because the services keep the masters
 * that earlier runs created. Dialogs opened by the screens are closed by WithDialogsAnswered so no
 * call blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.QBToTally;
using JaldeTix.ZohoToTally;
using Syncfusion.Windows.Forms.Spreadsheet;
using Tests.QuickBooks;
using Tests.Zoho;
using Utility;
using Utility.Interface;
using Xunit;
using ZohoBusinessLayer;

using static Tests.Screen;
namespace Tests.Migration
{
    /// <summary>
    /// Runs the migrations into Tally as the main window opens them: the source's masters are fetched from its
    /// stand-in and land on the master import sheet of the Tally stand-in's company.
    /// </summary>
    [Collection("LocalDb")]
    public class MigrationToTallyTests : MigrationScreens, IClassFixture<ZohoStandInFixture>, IClassFixture<QuickBooksServerFixture>
    {
        /// <summary>Name → value of the given column, for the import sheet's rows in order.</summary>
        private static Dictionary<string, string> Rows(Spreadsheet sheet, string column) => MigrationScreens.Rows(sheet).ToDictionary(r => r["Name"], r => r[column]);

        [Fact]
        public void ZohoMastersReachTheTallySheetVerifyFlagsTheOneWithoutTallyParentAndUploadCreatesThem()
        {
            // Reuses the Zoho sign-in from the Zoho tests, so the masters below are created in
            // that signed-in organization.
            var configuration = ZohoBooksTests.SignedIn();
            // A cash account (Zoho's cash type has no default Tally group) and a customer, new in each run.
            var account = new DataTable();
            // The four values added in the next line fill Name, Zoho_Parent, Credit and Debit;
            // Status and StatusComments stay empty.
            foreach (var column in new[] { "Name", "Zoho_Parent", "Credit", "Debit", "Status", "StatusComments" }) account.Columns.Add(column);
            new ZohoLedgerBl().AddChartOfAccounts(configuration, account.Rows.Add("Till " + Number, "cash", "", ""), new DateTime(2024, 4, 1));
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Stores " + Number });
            var metadata = Metadata();
            IFileUtility fileUtility = new FileUtility();
            // The screen receives an access list containing only the ZOHO_TO_TALLY entry.
            var access = new UserAuthorizationResult { AccessList = new List<string> { "ZOHO_TO_TALLY" } };
            var form = new ZohoTallyMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, access, configuration);
            // Show and the click run inside WithDialogsAnswered, so any message box they open is
            // closed and the test does not hang.
            WithDialogsAnswered(() =>
            {
                form.Show();
                Click(form, "btnZohoToTallyLedgersMigrations_Click");
            });

            // The migration leaves exactly one import form open; Single fails if there is none or
            // more than one.
            var import = Application.OpenForms.OfType<ZohoToTallyMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            var parents = Rows(sheet, "Tally_Parent_Name");
            Assert.Equal("Direct Incomes", parents["Sales"]);
            Assert.Equal("Direct Expenses", parents["Office Supplies"]);
            Assert.Equal("Sundry Debtors", parents["Asha Stores " + Number]);
            // The cash account has no default Tally group, so its parent cell is empty; this is
            // the row validation must flag.
            Assert.Equal("", parents["Till " + Number]);

            // Passing false runs validation as upload does, and it fails because of the empty
            // parent.
            WithDialogsAnswered(() => Assert.False((bool)Call(import, "PopulateResultDataTableAndValidateData", false)));
            var names = parents.Keys.ToList();
            int parent = Field<int>(import, "tallyParentNameColumnIndex");
            // The comment sits on the parent column of the row holding the cash account, at sheet
            // row 3 plus its position in the list.
            Assert.Equal("Kindly select valid tally parent name.", sheet.ActiveSheet.Range[3 + names.IndexOf("Till " + Number), parent].Comment.Text);
            // Rows with a valid parent get no comment.
            Assert.Null(sheet.ActiveSheet.Range[3 + names.IndexOf("Sales"), parent].Comment);

            // The user keeps this run's two masters, gives the cash account its Tally group and uploads.
            for (int r = names.Count - 1; r >= 0; r--) if (!names[r].EndsWith(Number)) sheet.ActiveSheet.DeleteRow(3 + r);
            // Rows were deleted from the bottom up, so earlier row indexes stayed valid. The two
            // kept rows remain in their original order, so the cash account's position among the
            // names ending in Number gives its new sheet row.
            sheet.ActiveSheet.Range[3 + names.Where(n => n.EndsWith(Number)).ToList().IndexOf("Till " + Number), parent].Value = "Cash-in-Hand";
            WithDialogsAnswered(() => Click(import, "btnUpload_Click"));
            // The ledgers are read back from Tally to confirm that the upload created both masters
            // under the parents given.
            var tally = new LedgerDL().GetAllLedgers();
            Assert.Equal("Cash-in-Hand", tally.Single(l => l.Name == "Till " + Number).Parent);
            Assert.Equal("Sundry Debtors", tally.Single(l => l.Name == "Asha Stores " + Number).Parent);
        }

        /// <summary>The QuickBooks to Tally screen as the main window opens it, signed in through the stand-in.</summary>
        private static QuickBooksTallyMigrationForm QuickBooksToTally()
        {
            var metadata = Metadata();
            IFileUtility fileUtility = new FileUtility();
            var access = new UserAuthorizationResult { AccessList = new List<string> { "QB_TO_TALLY" } };
            // The configuration starts empty; the configuration button below signs in and fills
            // it.
            var form = new QuickBooksTallyMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, new QuickBooksConfiguration(), access);
            WithDialogsAnswered(() =>
            {
                form.Show();
                Click(form, "btnQuickBooksConfiguration_Click");
            });
            // The returned hub is signed in, so its migration buttons can fetch data.
            return form;
        }

        [Fact]
        public void QuickBooksMastersAsAtTheChosenDateAreVerifiedAndUploadedToTally()
        {
            var form = QuickBooksToTally();
            WithDialogsAnswered(() =>
            {
                // The ledger migration first asks for an opening balance date; the test sets 31
                // Dec 2023 and confirms.
                Click(form, "btnQuickBooksToTallyLedgersMigrations_Click");
                var dateForm = Application.OpenForms.OfType<QuickBooksOpeningBalanceDateSelectorForm>().Single();
                Field<DateTimePicker>(dateForm, "dtpOpeningBalanceDate").Value = new DateTime(2023, 12, 31);
                Click(dateForm, "btnOk_Click");
            });

            var import = Application.OpenForms.OfType<QuickBooksTallyMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            var parents = Rows(sheet, "Tally_Parent_Name");
            Assert.Equal("Direct Incomes", parents["Sales"]);
            Assert.Equal("Sundry Debtors", parents["Asha Traders"]);
            // 11800 is the customer's balance as at the chosen date, and it lands in the Debit
            // column.
            Assert.Equal("11800", Rows(sheet, "Debit")["Asha Traders"]);
            // With runtime checks on, typing into an empty cell is checked without an error dialog.
            var checks = Field<CheckBox>(import, "cbRunTimeChecks");
            // Setting Unchecked first makes the change to Checked an actual state change, so the
            // screen's handling of runtime checks runs even if the box started out checked.
            checks.CheckState = CheckState.Unchecked;
            checks.CheckState = CheckState.Checked;
            // Finds the Name column by its header in sheet row 2, searching columns 1 to 40.
            int nameColumn = Enumerable.Range(1, 40).First(c => sheet.ActiveSheet.Range[2, c].DisplayText == "Name");
            // Types into the first empty row below the data; the empty list shows that the runtime
            // check raised no message box.
            Assert.Empty(Dismissing(() => sheet.ActiveSheet.Range[3 + parents.Count, nameColumn].Value = "Petty Cash " + Number));
            // Checks are switched off and the typed row removed, so validation below sees only the
            // fetched rows.
            checks.CheckState = CheckState.Unchecked;
            sheet.ActiveSheet.DeleteRow(3 + parents.Count);

            WithDialogsAnswered(() => Assert.False((bool)Call(import, "PopulateResultDataTableAndValidateData", false)));
            var names = parents.Keys.ToList();
            int name = Field<int>(import, "nameColumnIndex");
            Assert.Equal("Name is already available in tally.", sheet.ActiveSheet.Range[3 + names.IndexOf("Cash"), name].Comment.Text);
            // Names are compared upper-cased, so a row is expected to be flagged whatever the case
            // of the name Tally holds.
            var held = new LedgerDL().GetAllLedgers().Select(l => l.Name.ToUpper()).ToList();
            // Each row must carry a comment exactly when Tally already holds its name, and no
            // other row may.
            Assert.All(names, n => Assert.Equal(held.Contains(n.ToUpper()), sheet.ActiveSheet.Range[3 + names.IndexOf(n), name].Comment != null));

            // The user gives the ledgers new names (the stand-in keeps what earlier runs created) and uploads.
            for (int r = 0; r < names.Count; r++) sheet.ActiveSheet.Range[3 + r, name].Value = names[r] + " " + Number;
            // Every name now ends in this run's Number, so none of them is already in Tally and
            // the upload can create all of them.
            WithDialogsAnswered(() => Click(import, "btnUpload_Click"));
            // The 11800 debit opening balance is stored in Tally as -11800; the credit capital
            // balance in the next assert stays positive.
            Assert.Equal(new object[] { "Sundry Debtors", -11800m }, Tally("SELECT `$Parent`, `$OpeningBalance` FROM Ledger WHERE `$Name` = ?", "Asha Traders " + Number).Single());
            Assert.Equal(new object[] { "Capital Account", 100000m }, Tally("SELECT `$Parent`, `$OpeningBalance` FROM Ledger WHERE `$Name` = ?", "Owner's Capital " + Number).Single());
        }

        /// <summary>
        /// The user's steps on a screen holding migrated documents: the ledger of the first row is renamed to one Tally
        /// lacks, verify offers to create it and is agreed to, the ledger is created, the documents are uploaded.
        /// </summary>
        private string UploadWithANewLedger(Form screen, string sheet, string column)
        {
            // The cell is the first data row, in the column whose index the screen keeps in the
            // named field.
            var cell = Field<Spreadsheet>(screen, sheet).ActiveSheet.Range[3, Field<int>(screen, column)];
            // Appending Number gives a ledger name Tally does not hold yet.
            cell.Value += " " + Number;
            // Verify raises a dialog titled Missing Ledger; answering Yes opens the ledger
            // creation form used in the next line.
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(screen, "btnVerify_Click"), "Missing Ledger"));
            WithDialogsAnswered(() => Click(Application.OpenForms.OfType<CreateNewLedgerForm>().Single(), "btnCreate_Click"));
            WithDialogsAnswered(() => Click(screen, "btnUpload_Click"));
            // Returns the new ledger name so the caller can look up its voucher lines.
            return cell.Value;
        }

        /// <summary>The Tally stand-in's voucher lines (date, type, number, amount) of that ledger.</summary>
        private static List<(DateTime, string, string, decimal)> Lines(string ledger) =>
            Tally("SELECT v.`$Date`, v.`$VoucherTypeName`, v.`$VoucherNumber`, e.`$Amount` FROM Voucher v JOIN LedgerEntry e ON e.`$VoucherId` = v.`$MasterId` WHERE e.`$LedgerName` = ?", ledger)
                .Select(r => ((DateTime)r[0], (string)r[1], (string)r[2], (decimal)r[3])).ToList();

        [Fact]
        public void QuickBooksSalesOfTheRangeReachTallyOnceTheMissingCustomerIsCreated()
        {
            // June 2023 holds one invoice.
            var sales = Fetch<SalesForm>(QuickBooksToTally(), "btnSalesDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var invoice = MigrationScreens.Rows(Field<Spreadsheet>(sales, "salesSpreadSheet"), "Invoice_Number").Single();
            // Sales of 10000 plus CGST of 900 and a further 900 of tax gives the total of 11800.
            Assert.Equal(("Asha Traders", "10000.00", "900", "11800.00"), (invoice["Customer_Name"], invoice["Sales"], invoice["CGST 9%"], invoice["Total"]));
            var customer = UploadWithANewLedger(sales, "salesSpreadSheet", "customerNameColumnIndex");
            // The customer's line carries the invoice total as a debit, stored as -11800.
            Assert.Equal((new DateTime(2023, 6, 10), "Sales", "INV-101", -11800m), Lines(customer).Single());
        }

        [Fact]
        public void QuickBooksBillsOfTheRangeReachTallyOnceTheMissingSupplierIsCreated()
        {
            var purchase = Fetch<PurchaseForm>(QuickBooksToTally(), "btnPurchaseDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var supplier = UploadWithANewLedger(purchase, "purchaseSpreadSheet", "supplierNameColumnIndex");
            // The supplier's line is a credit, so the bill total 5720 is positive.
            Assert.Equal((new DateTime(2023, 6, 12), "Purchase", "B-201", 5720m), Lines(supplier).Single());
        }

        [Fact]
        public void QuickBooksJournalsOfTheRangeReachTallyOnceTheMissingLedgerIsCreated()
        {
            // The range is the single day 1 April 2023, which holds one journal.
            var journal = Fetch<JournalByRowForm>(QuickBooksToTally(), "btnJournalDataMigration_Click", new DateTime(2023, 4, 1), new DateTime(2023, 4, 1));
            var ledger = UploadWithANewLedger(journal, "journalSpreadSheet", "ledgerNameColumnIndex");
            Assert.Equal((new DateTime(2023, 4, 1), "Journal", "1", -100000m), Lines(ledger).Single());
        }

        [Fact]
        public void QuickBooksRangeWithoutDocumentsOpensAnEmptySalesSheet()
        {
            // A range with no invoices opens the sales screen with an empty sheet instead of
            // failing.
            var sales = Fetch<SalesForm>(QuickBooksToTally(), "btnSalesDataMigration_Click", new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));
            Assert.Empty(MigrationScreens.Rows(Field<Spreadsheet>(sales, "salesSpreadSheet"), "Invoice_Number"));
        }

        [Fact]
        public void QuickBooksDocumentsOfTheRangeAreDownloadedIntoFoldersByDateAndDocument()
        {
            var hub = QuickBooksToTally();
            Click(hub, "btnQbDownloadAttachments_Click");
            var download = Application.OpenForms.OfType<QuickBooksDocumentsDownloadForm>().Single();
            var folder = Path.Combine(Root, "documents");
            Field<TextBox>(download, "txtQuickBooksDownloadFolder").Text = folder;
            foreach (var year in new[] { 2020, 2023 })
            {
                Field<DateTimePicker>(download, "dtpFromDate").Value = new DateTime(year, 6, 1);
                Field<DateTimePicker>(download, "dtpToDate").Value = new DateTime(year, 6, 30);
                // Each download ends with exactly one Success dialog, even for 2020, when nothing
                // is found.
                Assert.Equal(new[] { "Success" }, WithDialogsAnswered(() => Click(download, "btnDownload_Click")));
                // A range without documents creates no folder at all.
                if (year == 2020) Assert.False(Directory.Exists(folder));
            }
            // Files are stored under year, month name, document type and document number.
            var file = Path.Combine(folder, "2023", "June", "Bill", "201", "bill-201.txt");
            Assert.Equal("Bill B-201 from Chetan Supplies: 4 widgets, stationery.", File.ReadAllText(file));
        }

        [Fact]
        public void QuickBooksSalesWithInventoryReachTallyOnceTheCustomerAndItemAreCreated()
        {
            var sales = Fetch<SalesWithInventoryForm>(QuickBooksToTally(), "btnSalesWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            // Both the missing party and the missing item are created, with Nos as the item's
            // unit.
            var customer = UploadWithNewPartyAndItem(sales, "salesWithInventorySpreadSheet", "customerNameColumnIndex", "Nos", typeof(CreateNewLedgerForm), typeof(CreateInventoryForm));
            Assert.Equal((new DateTime(2023, 6, 10), "Sales", "INV-101", -11800m), Lines(customer).Single());
            // The sale's inventory line holds 10 units at 10000, positive; the purchase test sees
            // its amount negative.
            Assert.Equal(new object[] { 10m, 10000m }, Tally("SELECT `$ActualQty`, `$Amount` FROM InventoryEntry WHERE `$StockItemName` = ?", "Widget " + Number).Single());
        }

        [Fact]
        public void QuickBooksBillsWithInventoryReachTallyOnceTheirLedgerIsMappedAndSupplierAndItemCreated()
        {
            var purchase = Fetch<PurchaseWithInventoryForm>(QuickBooksToTally(), "btnPurchaseWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            // QuickBooks names the item as the purchase ledger; the user writes Tally's.
            Field<Spreadsheet>(purchase, "purchaseWithInventorySpreadSheet").ActiveSheet.Range[3, Field<int>(purchase, "purchaseLedgerNameColumnIndex")].Value = "Purchase @ 18%";
            var supplier = UploadWithNewPartyAndItem(purchase, "purchaseWithInventorySpreadSheet", "supplierNameColumnIndex", "Nos", typeof(CreateNewLedgerForm), typeof(CreateInventoryForm));
            Assert.Equal((new DateTime(2023, 6, 12), "Purchase", "B-201", 4720m), Lines(supplier).Single());
            // For the bill, the item line holds 4 units with the amount negative, opposite in sign
            // to the sale.
            Assert.Equal(new object[] { 4m, -4000m }, Tally("SELECT `$ActualQty`, `$Amount` FROM InventoryEntry WHERE `$StockItemName` = ?", "Widget " + Number).Single());
        }

        /// <summary>
        /// The inherited bank register flow is run from the signed-in QuickBooks hub.
        /// </summary>
        [Fact]
        public void QuickBooksBankRegisterImportedFromTheTallyScreenReachesTally() => BankRegisterReachesTally(QuickBooksToTally());
    }
}
