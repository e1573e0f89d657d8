using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.Zoho;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.Spreadsheet;
using Utility;
using Xunit;
using ZohoBusinessLayer;
using ZohoServiceLayer.Invoice;
using static Tests.Screen;

namespace Tests.Zoho
{
    /// <summary>
    /// Runs the Zoho screens as the main window opens them, on a small file, against the Zoho stand-in; the
    /// application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder holding the base sheets.
    /// </summary>
    [Collection("LocalDb")]
    public class ZohoScreenTests : IClassFixture<ZohoStandInFixture>, IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "zoho-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly BusinessEntity.Interface.IZohoConfiguration configuration = ZohoBooksTests.SignedIn();

        public ZohoScreenTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", folder));
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            foreach (var file in Directory.GetFiles(data, "*.xlsx", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(_root, "PririRaApp", "Data", file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public void Dispose()
        {
            WithDialogsAnswered(() => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close()));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        private static string BaseSheet(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Spreadsheet", "Zoho", name);

        private static (UIHelper, EntityMetadata) Dependencies()
        {
            var metadata = new EntityMetadata(new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd"), string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            return (new UIHelper(new FileUtility(), metadata), metadata);
        }

        private static int Column(Spreadsheet sheet, string header) =>
            Enumerable.Range(1, 40).First(c => sheet.ActiveSheet.Range[2, c].DisplayText == header);

        [Fact]
        public void SalesWithInventoryFlagsTheWrongTotalCreatesTheNewItemAndPostsTheInvoices()
        {
            var (uiHelper, metadata) = Dependencies();
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Stores " + run });
            object[] Line(string number, int qty, int total) => new object[] { "Voucher_Type", "Sales", "Invoice_Date", new DateTime(2024, 4, 2), "Invoice_Number", number,
                "Customer_Name", "Asha Stores " + run, "Place_of_Supply", "KA", "Narration", "pens", "Sales_Ledger_Name", "Sales", "Inventory_Name", "Blue Pen " + run,
                "Inventory_Qty", qty, "Inventory_Rate", 10, "Inventory_UOM", "pcs", "Inventory_Amount", qty * 10, "Total", total };
            var input = Input(BaseSheet("SalesWithInventorySheet.xlsx"), Path.Combine(_root, "sales.xlsx"), Line("A" + run, 3, 30), Line("B" + run, 2, 21));

            var form = new ZohoSalesWithInventoryForm(new FileUtility(), uiHelper, metadata, configuration);
            form.Show();
            var sheet = Field<Spreadsheet>(form, "salesWithInventorySpreadSheet");
            sheet.Open(input);
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)), "Missing Inventory");
            int total = Column(sheet, "Total");
            Assert.Equal("Total value is not matching. Total credit amount is: 20", sheet.ActiveSheet.Range[4, total].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3, total].Comment);

            // The item the file names is not in Zoho yet: the screen offers to create it.
            WithDialogsAnswered(() => Call(Application.OpenForms.OfType<ZohoCreateInventoryForm>().Single(), "btnCreate_Click", null, EventArgs.Empty));
            Assert.Equal(18m, new ZohoInventoryBl().GetZohoInventories(configuration).Single(s => s.Name == "Blue Pen " + run).TaxRate);

            sheet.ActiveSheet.Range[4, total].Value = "20";
            WithDialogsAnswered(() => Call(form, "btnUpload_Click", null, EventArgs.Empty));
            var invoices = JObject.Parse(new ZohoInvoiceService(configuration).GetZohoInvoices())["invoices"];
            Assert.Equal(3m, (decimal)invoices.Single(i => (string)i["invoice_number"] == "A" + run)["line_items"][0]["quantity"]);
            Assert.Equal(20m, (decimal)invoices.Single(i => (string)i["invoice_number"] == "B" + run)["total"]);
        }

        [Fact]
        public void MasterDataImportFlagsTheUnknownAccountTypeAndCreatesTheAccounts()
        {
            var (uiHelper, metadata) = Dependencies();
            object[] Account(string name, string type, string debit) => new object[] { "Name", name, "Zoho_Parent", type, "Debit", debit };
            var input = Input(BaseSheet("ZohoMasterDataImportSheet.xlsx"), Path.Combine(_root, "accounts.xlsx"),
                Account("Stationery " + run, "expense", "500"), Account("Freight " + run, "expenses", ""));

            var form = new ZohoMasterDataImportForm(new FileUtility(), uiHelper, metadata, configuration, new List<Ledger>(), new DateTime(2024, 4, 1));
            form.Show();
            var sheet = Field<Spreadsheet>(form, "masterDataSpreadSheet");
            sheet.Open(input);
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
            int parent = Column(sheet, "Zoho_Parent");
            Assert.Equal("Kindly select valid parent name.", sheet.ActiveSheet.Range[4, parent].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3, parent].Comment);

            sheet.ActiveSheet.Range[4, parent].Value = "expense";
            WithDialogsAnswered(() => Call(form, "btnUpload_Click", null, EventArgs.Empty));
            var accounts = new ZohoLedgerBl().GetChartOfAccounts(configuration);
            Assert.Equal("expense", accounts.Single(a => a.Name == "Stationery " + run).ZohoAccountType);
            Assert.Equal("expense", accounts.Single(a => a.Name == "Freight " + run).ZohoAccountType);
        }

        // Upload is not run: the screen's Upload reads the rows and posts nothing to Zoho.
        [Fact]
        public void PurchaseWithInventoryTakesZohoExpenseAccountsAndFlagsTheUnknownSupplier()
        {
            var (uiHelper, metadata) = Dependencies();
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Traders " + run });
            object[] Line(string number, string supplier) => new object[] { "Voucher_Type", "Purchase", "Invoice_Date", new DateTime(2024, 4, 2), "Invoice_Number", number,
                "Supplier_Name", supplier, "Place_of_Supply", "KA", "Purchase_Ledger_Name", "Office Supplies", "Inventory_Name", "LED Monitor 24in",
                "Inventory_Qty", 1, "Inventory_Rate", 100, "Inventory_UOM", "Nos", "Inventory_Amount", 100, "Total", 100 };
            var input = Input(BaseSheet("PurchaseWithInventorySheet.xlsx"), Path.Combine(_root, "purchase.xlsx"), Line("P" + run, "Asha Traders " + run), Line("Q" + run, "Asha Trader " + run));

            var form = new ZohoPurchaseWithInventoryForm(new FileUtility(), uiHelper, metadata, configuration);
            var sheet = Field<Spreadsheet>(form, "purchaseWithInventorySpreadSheet");
            WithDialogsAnswered(() => { form.Show(); sheet.Open(input); });
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
            Assert.Equal("Ledger does not exists in Zoho.", sheet.ActiveSheet.Range[4, Column(sheet, "Supplier_Name")].Comment.Text);
            Assert.Equal(new[] { "Asha Trader " + run }, Field<List<string>>(form, "invalidPurchasePartyNameLedgers").Distinct());
            Assert.Empty(Field<List<string>>(form, "invalidPurchaseLedgers"));
        }
    }
}
