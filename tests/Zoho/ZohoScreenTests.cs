/*
 * Drives the Zoho import screens the way the main window opens them. Each test builds an input
 * workbook from a base sheet, opens it in the form's spreadsheet and runs the form's private
 * validation. It then checks the cell comments validation writes, corrects the flagged cell and
 * runs the private upload handler. Finally it reads the posted records back from the local Zoho
 * Books server. Private members are reached through Call and Field, and steps that can raise
 * dialogs run inside WithDialogsAnswered.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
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
using ZohoServiceLayer;
using ZohoServiceLayer.Invoice;
using static Tests.Screen;

namespace Tests.Zoho
{
    /// <summary>
    /// Runs the Zoho screens as the main window opens them, on a small file, against the Zoho stand-in.
    /// </summary>
    [Collection("LocalDb")]
    public class ZohoScreenTests : AppData, IClassFixture<ZohoStandInFixture>
    {
        /// <summary>
        /// This runs when each test instance is built, after the class fixture has started the
        /// server.
        /// </summary>
        private readonly BusinessEntity.Interface.IZohoConfiguration configuration = ZohoBooksTests.SignedIn();

        /// <summary>
        /// Base sheets are taken from Data/Spreadsheet/Zoho under the test output folder.
        /// </summary>
        private static string BaseSheet(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Spreadsheet", "Zoho", name);

        /// <summary>
        /// Finds a column by its header text in row 2, trying columns 1 to 40. First throws if no
        /// header matches, so a renamed header fails the test here. Data rows start at row 3, so
        /// row 4 holds the second input line.
        /// </summary>
        private static int Column(Spreadsheet sheet, string header) =>
            Enumerable.Range(1, 40).First(c => sheet.ActiveSheet.Range[2, c].DisplayText == header);

        [Fact]
        public void SalesWithInventoryFlagsTheWrongTotalCreatesTheNewItemAndPostsTheInvoices()
        {
            var (_, uiHelper, metadata) = Dependencies();
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Stores " + Number });
            // Each line is a list of column-name and value pairs. Total is passed apart from the
            // amount so that a mismatch can be built: for line B, 2 × 10 = 20 against a Total of
            // 21.
            object[] Line(string number, int qty, int total) => new object[] { "Voucher_Type", "Sales", "Invoice_Date", new DateTime(2024, 4, 2), "Invoice_Number", number,
                "Customer_Name", "Asha Stores " + Number, "Place_of_Supply", "KA", "Narration", "pens", "Sales_Ledger_Name", "Sales", "Inventory_Name", "Blue Pen " + Number,
                "Inventory_Qty", qty, "Inventory_Rate", 10, "Inventory_UOM", "pcs", "Inventory_Amount", qty * 10, "Total", total };
            var input = Input(BaseSheet("SalesWithInventorySheet.xlsx"), Path.Combine(Root, "sales.xlsx"), Line("A" + Number, 3, 30), Line("B" + Number, 2, 21));

            var form = new ZohoSalesWithInventoryForm(new FileUtility(), uiHelper, metadata, configuration);
            form.Show();
            // Default Format: the upload below saves the company template, which must then be left without data rows.
            WithDialogsAnswered(() => Field<Syncfusion.Windows.Forms.Tools.ToggleButton>(form, "toggleResetButton").ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive);
            var sheet = Field<Spreadsheet>(form, "salesWithInventorySpreadSheet");
            sheet.Open(input);
            // Validation fails both on the wrong total and on the item missing from Zoho. The
            // missing item leaves a ZohoCreateInventoryForm open, which is found below among the
            // open forms.
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)), "Missing Inventory");
            int total = Column(sheet, "Total");
            // Only row 4, line B, gets a comment, and its expected 20.00 is 2 × 10.
            Assert.Equal("Total value is not matching. Total credit amount is: 20.00", sheet.ActiveSheet.Range[4, total].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3, total].Comment);

            // The item the file names is not in Zoho yet: the screen offers to create it, and the user gives its GST rate.
            var create = Application.OpenForms.OfType<ZohoCreateInventoryForm>().Single();
            ((List<InventoryCreation>)Call(create, "get_MissingInventories")).Single().GstRate = 18;
            WithDialogsAnswered(() => Call(create, "btnCreate_Click", null, EventArgs.Empty));
            Assert.Equal(18m, new ZohoInventoryBl().GetZohoInventories(configuration).Single(s => s.Name == "Blue Pen " + Number).TaxRate);
            // An item the user marks not GST applicable is created without tax.
            var giftCard = new ZohoCreateInventoryForm(uiHelper, metadata, new List<StockItem> { new StockItem("Gift Card " + Number, "pcs", "", 18m) }, configuration);
            giftCard.Show();
            ((List<InventoryCreation>)Call(giftCard, "get_MissingInventories")).Single().IsGstApplicable = "\u0004 Not Applicable";
            WithDialogsAnswered(() => Call(giftCard, "btnCreate_Click", null, EventArgs.Empty));
            var item = JObject.Parse(new ZohoBaseService(configuration).SendGetRequest(ConfigurationManager.AppSettings["ZohoBooksUrl"] + "items?organization_id=60000000001"))["items"].Single(i => (string)i["name"] == "Gift Card " + Number);
            // The item is created untaxed with no tax preferences, even though its StockItem was
            // built with 18.
            Assert.Equal((false, 0), ((bool)item["is_taxable"], item["item_tax_preferences"].Count()));

            // Setting the total to 20 clears the last validation problem before upload.
            sheet.ActiveSheet.Range[4, total].Value = "20";
            WithDialogsAnswered(() => Call(form, "btnUpload_Click", null, EventArgs.Empty));
            var invoices = JObject.Parse(new ZohoInvoiceService(configuration).GetZohoInvoices())["invoices"];
            Assert.Equal(3m, (decimal)invoices.Single(i => (string)i["invoice_number"] == "A" + Number)["line_items"][0]["quantity"]);
            // Invoice B's total follows the corrected 20.
            Assert.Equal(20m, (decimal)invoices.Single(i => (string)i["invoice_number"] == "B" + Number)["total"]);
            // After the upload the company template has been saved, and its first data row, row 3,
            // must hold no values under the Default Format choice made above.
            using (var template = new ClosedXML.Excel.XLWorkbook((string)Call(form, "get_CompanyTemplateFilePath")))
                Assert.All(template.Worksheet(1).Row(3).CellsUsed(), c => Assert.Equal("", c.GetString()));
        }

        [Fact]
        public void MasterDataImportFlagsTheUnknownAccountTypeAndCreatesTheAccounts()
        {
            var (_, uiHelper, metadata) = Dependencies();
            // Freight's type "expenses" is not a valid account type, so row 4 is the row flagged.
            object[] Account(string name, string type, string debit) => new object[] { "Name", name, "Zoho_Parent", type, "Debit", debit };
            var input = Input(BaseSheet("ZohoMasterDataImportSheet.xlsx"), Path.Combine(Root, "accounts.xlsx"),
                Account("Stationery " + Number, "expense", "500"), Account("Freight " + Number, "expenses", ""));

            var form = new ZohoMasterDataImportForm(new FileUtility(), uiHelper, metadata, configuration, new List<Ledger>(), new DateTime(2024, 4, 1));
            form.Show();
            var sheet = Field<Spreadsheet>(form, "masterDataSpreadSheet");
            sheet.Open(input);
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
            int parent = Column(sheet, "Zoho_Parent");
            Assert.Equal("Kindly select valid parent name.", sheet.ActiveSheet.Range[4, parent].Comment.Text);
            Assert.Null(sheet.ActiveSheet.Range[3, parent].Comment);

            // Changing the type to "expense" clears the only flagged cell.
            sheet.ActiveSheet.Range[4, parent].Value = "expense";
            WithDialogsAnswered(() => Call(form, "btnUpload_Click", null, EventArgs.Empty));
            var accounts = new ZohoLedgerBl().GetChartOfAccounts(configuration);
            Assert.Equal("expense", accounts.Single(a => a.Name == "Stationery " + Number).ZohoAccountType);
            // Both accounts end up with the expense type, including the corrected one.
            Assert.Equal("expense", accounts.Single(a => a.Name == "Freight " + Number).ZohoAccountType);
        }

        [Fact]
        public void PurchaseWithInventoryTakesZohoExpenseAccountsFlagsTheUnknownSupplierAndPostsABillAnInvoice()
        {
            var (_, uiHelper, metadata) = Dependencies();
            new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Traders " + Number });
            // Both lines use the purchase ledger Office Supplies. It must be accepted as a Zoho
            // account, since invalidPurchaseLedgers is expected to stay empty.
            object[] Line(string number, string supplier) => new object[] { "Voucher_Type", "Purchase", "Invoice_Date", new DateTime(2024, 4, 2), "Invoice_Number", number,
                "Supplier_Name", supplier, "Place_of_Supply", "KA", "Purchase_Ledger_Name", "Office Supplies", "Inventory_Name", "LED Monitor 24in",
                "Inventory_Qty", 1, "Inventory_Rate", 100, "Inventory_UOM", "Nos", "Inventory_Amount", 100, "Total", 100 };
            // The second line's supplier name drops the final s, so it matches no Zoho contact.
            var input = Input(BaseSheet("PurchaseWithInventorySheet.xlsx"), Path.Combine(Root, "purchase.xlsx"), Line("P" + Number, "Asha Traders " + Number), Line("Q" + Number, "Asha Trader " + Number));

            var form = new ZohoPurchaseWithInventoryForm(new FileUtility(), uiHelper, metadata, configuration);
            var sheet = Field<Spreadsheet>(form, "purchaseWithInventorySpreadSheet");
            WithDialogsAnswered(() => { form.Show(); sheet.Open(input); });
            WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
            Assert.Equal("Ledger does not exists in Zoho.", sheet.ActiveSheet.Range[4, Column(sheet, "Supplier_Name")].Comment.Text);
            // Distinct reduces the list to its unique names before comparing.
            Assert.Equal(new[] { "Asha Trader " + Number }, Field<List<string>>(form, "invalidPurchasePartyNameLedgers").Distinct());
            Assert.Empty(Field<List<string>>(form, "invalidPurchaseLedgers"));

            // Correcting the name to the contact created above lets both rows upload.
            sheet.ActiveSheet.Range[4, Column(sheet, "Supplier_Name")].Value = "Asha Traders " + Number;
            WithDialogsAnswered(() => Call(form, "btnUpload_Click", null, EventArgs.Empty));
            // Each row becomes its own bill, because the invoice numbers differ.
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, Field<DataTable>(form, "ResultDataTable").Rows.Cast<DataRow>().Select(r => r["Status"]));
            var bills = JObject.Parse(new ZohoBaseService(configuration).SendGetRequest(ConfigurationManager.AppSettings["ZohoBooksUrl"] + "bills?organization_id=60000000001"))["bills"]
                .Where(b => ((string)b["bill_number"]).EndsWith(Number)).ToList();
            var supplier = new ZohoContactBl().GetZohoContacts(configuration).Single(c => c.Name == "Asha Traders " + Number).LedgerId;
            Assert.Equal(new[] { ("P" + Number, supplier, "2024-04-02"), ("Q" + Number, supplier, "2024-04-02") }, bills.Select(b => ((string)b["bill_number"], (string)b["vendor_id"], (string)b["date"])));
            // Each bill has a single line, built from its one row.
            var line = bills[0]["line_items"].Single();
            // The rows have no tax amounts, so the line has no tax.
            Assert.Equal(("LED Monitor 24in", 1m, 100m, "460000000000304", null), ((string)line["name"], (decimal)line["quantity"], (decimal)line["rate"], (string)line["account_id"], (string)line["tax_id"]));
        }
    }
}
