using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using ClosedXML.Excel;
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
using static Tests.Screen;
using ZohoBusinessLayer;

namespace Tests.Migration
{
    /// <summary>
    /// Runs the migrations into Tally as the main window opens them: the source's masters are fetched from its
    /// stand-in and land on the master import sheet of the Tally stand-in's company.
    /// </summary>
    [Collection("LocalDb")]
    public class MigrationToTallyTests : IClassFixture<ZohoStandInFixture>, IClassFixture<QuickBooksServerFixture>, IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public MigrationToTallyTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", folder));
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public void Dispose()
        {
            Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        /// <summary>Writes the screen's template: a title in row 1, the headers in row 2, data from row 3.</summary>
        private static void Template(string name, params string[] headers)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PririRaApp", "Data", "Spreadsheet", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Sheet1");
                sheet.Cell(1, 1).Value = "Ledgers";
                for (int c = 0; c < headers.Length; c++) sheet.Cell(2, c + 1).Value = headers[c];
                workbook.SaveAs(path);
            }
        }

        private static EntityMetadata Metadata() =>
            new EntityMetadata(new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd"), string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };

        /// <summary>Name → value of the given column, for the import sheet's rows in order.</summary>
        private static Dictionary<string, string> Rows(Spreadsheet sheet, string column)
        {
            var headers = Enumerable.Range(1, 30).Select(c => sheet.ActiveSheet.Range[2, c].DisplayText).ToList();
            int name = headers.IndexOf("Name") + 1, other = headers.IndexOf(column) + 1;
            return Enumerable.Range(3, 200).TakeWhile(r => !string.IsNullOrEmpty(sheet.ActiveSheet.Range[r, name].DisplayText))
                .ToDictionary(r => sheet.ActiveSheet.Range[r, name].DisplayText, r => sheet.ActiveSheet.Range[r, other].DisplayText);
        }

        [Fact]
        public void ZohoMastersReachTheTallySheetVerifyFlagsTheOneWithoutTallyParentAndUploadCreatesThem()
        {
            Template("ZohoToTallyMasterDataImportSheet.xlsx", "Name", "Tally_Parent_Name", "Zoho_Parent_Name", "Credit", "Debit",
                "State", "Country", "GST_Registration_Type", "PartyGSTIN", "IsGstApplicable", "InventoryAffected", "GstRate", "HSNCode", "Address1", "Address2", "Address3", "Address4", "PinCode", "Status", "StatusComments");
            var configuration = ZohoBooksTests.SignedIn();
            // A cash account (Zoho's cash type has no default Tally group) and a customer, new in each run.
            var run = Guid.NewGuid().ToString("N").Substring(0, 6);
            var account = new DataTable();
            foreach (var column in new[] { "Name", "Zoho_Parent", "Credit", "Debit", "Status", "StatusComments" }) account.Columns.Add(column);
            new ZohoLedgerBl().AddChartOfAccounts(configuration, account.Rows.Add("Till " + run, "cash", "", ""), new DateTime(2024, 4, 1));
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Stores " + run });
            var metadata = Metadata();
            IFileUtility fileUtility = new FileUtility();
            var access = new UserAuthorizationResult { AccessList = new List<string> { "ZOHO_TO_TALLY" } };
            var form = new ZohoTallyMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, access, configuration);
            WithDialogsAnswered(() =>
            {
                form.Show();
                Call(form, "btnZohoToTallyLedgersMigrations_Click", null, EventArgs.Empty);
            });

            var import = Application.OpenForms.OfType<ZohoToTallyMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            var parents = Rows(sheet, "Tally_Parent_Name");
            Assert.Equal("Direct Incomes", parents["Sales"]);
            Assert.Equal("Direct Expenses", parents["Office Supplies"]);
            Assert.Equal("Sundry Debtors", parents["Asha Stores " + run]);
            Assert.Equal("", parents["Till " + run]);

            WithDialogsAnswered(() => Assert.False((bool)Call(import, "PopulateResultDataTableAndValidateData", false)));
            var names = parents.Keys.ToList();
            Assert.Equal("Kindly select valid tally parent name.", sheet.ActiveSheet.Range[3 + names.IndexOf("Till " + run), 2].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3 + names.IndexOf("Sales"), 2].Comment);

            // The user keeps this run's two masters, gives the cash account its Tally group and uploads.
            for (int row = 2 + names.Count; row >= 3; row--)
                if (!sheet.ActiveSheet.Range[row, 1].DisplayText.EndsWith(run)) sheet.ActiveSheet.DeleteRow(row);
            sheet.ActiveSheet.Range[3 + names.Where(n => n.EndsWith(run)).ToList().IndexOf("Till " + run), 2].Value = "Cash-in-Hand";
            WithDialogsAnswered(() => Call(import, "btnUpload_Click", null, EventArgs.Empty));
            var tally = new LedgerDL().GetAllLedgers();
            Assert.Equal("Cash-in-Hand", tally.Single(l => l.Name == "Till " + run).Parent);
            Assert.Equal("Sundry Debtors", tally.Single(l => l.Name == "Asha Stores " + run).Parent);
        }

        [Fact]
        public void QuickBooksMastersAsAtTheChosenDateReachTheTallySheetAndVerifyFlagsTheLedgerTallyHolds()
        {
            Template("QBToTallyMasterDataImportSheet.xlsx", "Name", "Tally_Parent_Name", "Qb_Parent_Name", "Credit", "Debit",
                "State", "Country", "GST_Registration_Type", "PartyGSTIN", "IsGstApplicable", "InventoryAffected", "GstRate", "Status", "StatusComments");
            var metadata = Metadata();
            IFileUtility fileUtility = new FileUtility();
            var access = new UserAuthorizationResult { AccessList = new List<string> { "QB_TO_TALLY" } };
            var form = new QuickBooksTallyMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, new QuickBooksConfiguration(), access);
            WithDialogsAnswered(() =>
            {
                form.Show();
                Call(form, "btnQuickBooksConfiguration_Click", null, EventArgs.Empty);
                Call(form, "btnQuickBooksToTallyLedgersMigrations_Click", null, EventArgs.Empty);
                var dateForm = Application.OpenForms.OfType<QuickBooksOpeningBalanceDateSelectorForm>().Single();
                Field<DateTimePicker>(dateForm, "dtpOpeningBalanceDate").Value = new DateTime(2023, 12, 31);
                Call(dateForm, "btnOk_Click", null, EventArgs.Empty);
            });

            var import = Application.OpenForms.OfType<QuickBooksTallyMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            var parents = Rows(sheet, "Tally_Parent_Name");
            Assert.Equal("Direct Incomes", parents["Sales"]);
            Assert.Equal("Sundry Debtors", parents["Asha Traders"]);
            Assert.Equal("11800", Rows(sheet, "Debit")["Asha Traders"]);

            WithDialogsAnswered(() => Assert.False((bool)Call(import, "PopulateResultDataTableAndValidateData", false)));
            var names = parents.Keys.ToList();
            Assert.Equal("Name is already available in tally.", sheet.ActiveSheet.Range[3 + names.IndexOf("Cash"), 1].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3 + names.IndexOf("Sales"), 1].Comment);
        }
    }
}
