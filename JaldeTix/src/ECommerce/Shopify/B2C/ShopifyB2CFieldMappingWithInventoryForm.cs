/*
 * Configures the shared field mapping screen for Shopify B2C orders with item lines. The public
 * constructor passes no note fields. The protected one lets the sales return subclass put its note
 * fields first, and both copy the Shopify settings into Settings and GstLedgerSettings. Mappings
 * are loaded and saved per company through the UI helper, and each row's tax is read from the text
 * of the export's Tax 1 Name column.
 */
using BusinessEntity.ECommerce.Shopify;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Shopify.B2C
{
    /// <summary>
    /// Maps the Shopify B2C orders export's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class ShopifyB2CFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// No note fields are passed, so the field list begins at Invoice_Date.
        /// </summary>
        public ShopifyB2CFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, ShopifyDataSettings dataSettings, DataTable dataTable)
            : this(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Shopify B2C Field Mapping")
        {
        }

        /// <summary>The sales return screen puts its note fields before the sales fields.</summary>
        protected ShopifyB2CFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, ShopifyDataSettings dataSettings, DataTable dataTable, string title, params string[] noteFields)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, title, noteFields.Concat(new[]
                  { "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Rate", "Unit", "Inventory_Amount", "Narration" }).ToArray())
        {
            Settings = dataSettings.ShopifySettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.ShopifyGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Read without the extra true argument that the return screen passes. Returns null
            // when the helper returns null.
            return UiHelper.GetShopifyB2CFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.ShopifyColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Name fills Invoice_Number and Id fills Order_Id. Inventory_Amount has no default,
            // while Inventory_Rate defaults to Lineitem price.
            return new List<(string Field, string Columns)> { ("Invoice_Number", "Name"), ("Invoice_Date", "Created at"), ("Order_Id", "Id"), ("Customer_Name", "Billing Name"), ("Inventory_Name", "Lineitem name"), ("Inventory_Qty", "Lineitem quantity"), ("Inventory_Rate", "Lineitem price"), ("Place_of_Supply", "Shipping Province Name") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteShopifyB2CFieldMappings(CompanyId);
            UiHelper.AddShopifyB2CFieldMapping(CompanyId, fieldMappings.Select(m => new ShopifyFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // "CGST 9%" is within the state at twice the rate, "IGST 18%" outside it.
            string taxName = row["Tax 1 Name"].ToString().Trim();
            // The prefix test ignores case. Any other name, such as one starting with IGST, is not
            // local.
            bool isLocal = taxName.StartsWith("CGST", StringComparison.CurrentCultureIgnoreCase);
            // Only uppercase IGST, CGST and % are removed before parsing. Text that still is not a
            // number leaves rate at 0.
            decimal.TryParse(taxName.Replace("IGST", string.Empty).Replace("CGST", string.Empty).Replace("%", string.Empty).Trim(), out decimal rate);
            // Rates are rounded up to a whole number. Example: "CGST 2.5%" gives (true, 5), "CGST
            // 9%" gives (true, 18), and "IGST 0.25%" gives (false, 1).
            return (isLocal, isLocal ? Math.Ceiling(rate * 2) : Math.Ceiling(rate));
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
