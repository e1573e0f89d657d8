/*
 * Reads and writes the company's Jio with-inventory mapping, converts the Jio questionnaire
 * settings for the base, reads each row's GST rate and hands the mapped lines to a sales upload
 * screen with item lines. It shares the questionnaire settings and defaults with the ledger-only
 * Jio screen but keeps its mapping in a separate store.
 */
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    /// <summary>
    /// Maps the Jio sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class JioFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// The title is the same as the ledger-only Jio screen's. This field list adds order, item,
        /// HSN, quantity, rate and unit fields.
        /// </summary>
        public JioFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, JioDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, "Jio Field Mapping",
                  "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Rate", "Unit", "Inventory_Amount", "Narration")
        {
            Settings = dataSettings.JioSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.JioGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Reads from the ForInventory store, not the one the ledger-only Jio screen uses. A
            // null result from the helper stays null.
            return UiHelper.GetJioFieldMappingsForInventory(CompanyId)?.Select(m => (m.PririRaColumnName, m.JioColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Inventory_Rate, Unit, Order_Date, Customer_GSTIN and Narration have no default
            // column here.
            return new List<(string Field, string Columns)> { ("Invoice_Number", "Invoice Number"), ("Invoice_Date", "Invoice Date"), ("Order_Id", "Order Id"), ("Customer_Name", "Buyer Name"), ("Inventory_Name", "Product Title/Description"), ("Hsn_Code", "HSN Code"), ("Inventory_Qty", "Item Quantity"), ("Inventory_Amount", "Taxable Value"), ("Place_of_Supply", "Customer's Delivery State") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteJioFieldMappingsForInventory(CompanyId);
            // Entries are saved as JioFieldMapping, the same type the ledger-only screen uses,
            // stamped with the current Windows user name.
            UiHelper.AddJioFieldMappingForInventory(CompanyId, fieldMappings.Select(m => new JioFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row with an SGST rate is within the state; its half rate is doubled.
            decimal.TryParse(row["SGST Rate (or UTGST as applicable)"].ToString(), out decimal sgstRate);
            decimal.TryParse(row["IGST Rate"].ToString(), out decimal igstRate);
            // Worked: SGST 2.5 gives (true, 5.0). With no SGST rate and IGST 5 the result is
            // (false, 5), and both missing gives (false, 0).
            return sgstRate > 0 ? (true, sgstRate * 2) : (false, igstRate);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
