/*
 * Configures the shared field mapping screen for Meesho B2C sales rows with item lines. The public
 * constructor passes no note fields. The protected one lets the sales return subclass put its note
 * fields first, and both copy the Meesho settings into Settings and GstLedgerSettings. Mappings
 * are loaded and saved per company through the UI helper, and each row's tax is read from Meesho's
 * own state and rate columns.
 */
using BusinessEntity.ECommerce.Meesho;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Meesho.B2C
{
    /// <summary>
    /// Maps the Meesho B2C sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class MeeshoB2CFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// With no noteFields given, params yields an empty array and Concat adds nothing before
        /// the sales fields.
        /// </summary>
        public MeeshoB2CFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MeeshoDataSettings dataSettings, DataTable dataTable)
            : this(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Meesho B2C Field Mapping")
        {
        }

        /// <summary>The sales return screen puts its note fields before the sales fields.</summary>
        protected MeeshoB2CFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MeeshoDataSettings dataSettings, DataTable dataTable, string title, params string[] noteFields)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, title, noteFields.Concat(new[]
                  { "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Rate", "Unit", "Inventory_Amount", "Narration" }).ToArray())
        {
            // SalesLedger fills Ledger, CustomerName fills Party and IsCommonCustomer fills
            // IsCommonParty.
            Settings = dataSettings.MeeshoSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.MeeshoGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Called without the extra true argument that the sales return screen passes. Returns
            // null when the helper returns null.
            return UiHelper.GetMeeshoB2CFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.MeeshoColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // sub_order_num feeds both Invoice_Number and Order_Id, and order_date feeds both
            // dates. Place_of_Supply defaults to end_customer_state_new.
            return new List<(string Field, string Columns)> { ("Invoice_Number", "sub_order_num"), ("Invoice_Date", "order_date"), ("Order_Id", "sub_order_num"), ("Order_Date", "order_date"), ("Inventory_Name", "product_name"), ("Hsn_Code", "hsn_code"), ("Inventory_Qty", "quantity"), ("Inventory_Amount", "total_taxable_sale_value"), ("Place_of_Supply", "end_customer_state_new") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteMeeshoB2CFieldMappings(CompanyId);
            UiHelper.AddMeeshoB2CFieldMapping(CompanyId, fieldMappings.Select(m => new MeeshoFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row is local only when state is non-blank and equals reseller_state exactly.
            string state = row["state"].ToString();
            return (!string.IsNullOrWhiteSpace(state) && state.Equals(row["reseller_state"].ToString()), (int)Convert.ToDouble(row["gst_rate"].ToString()));
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
