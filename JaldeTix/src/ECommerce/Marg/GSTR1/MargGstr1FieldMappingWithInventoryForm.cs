/*
 * Configures the shared field mapping screen for Marg GSTR-1 sales rows with item lines. The
 * constructor passes the title and field list, and copies the Marg settings into Settings and
 * GstLedgerSettings. Mappings are loaded and saved per company through the UI helper, each row's
 * tax is read from Marg's own tax columns, and the lines end in the sales with inventory screen.
 */
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR1
{
    /// <summary>
    /// Maps the Marg GSTR-1 sheet's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class MargGstr1FieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// The names after the title are the fields a user can map sheet columns to, in this order.
        /// </summary>
        public MargGstr1FieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MargGSTR1DataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, "Marg GSTR1 Field Mapping",
                  "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Rate", "Unit", "Inventory_Amount", "Narration")
        {
            // Each Marg setting becomes a Setting: its sales ledger fills Ledger and its customer
            // name fills Party.
            Settings = dataSettings.MargSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            // Each GST ledger row is reduced to a tuple of its tax rate and its CGST, SGST and
            // IGST ledgers.
            GstLedgerSettings = dataSettings.MargGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Stored pairs come back as (field, Marg column). Returns null when the helper returns
            // null.
            return UiHelper.GetMargGSTR1FieldMappingsForInventory(CompanyId)?.Select(m => (m.PririRaColumnName, m.MargColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Marg's "Invoice No." column feeds both Invoice_Number and Order_Id, and "Invoice
            // Date" feeds both dates. Fields such as Inventory_Name have no default column.
            return new List<(string Field, string Columns)> { ("Customer_Name", "Desc"), ("Invoice_Number", "Invoice No."), ("Invoice_Date", "Invoice Date"), ("Order_Id", "Invoice No."), ("Inventory_Qty", "Quantity"), ("Order_Date", "Invoice Date"), ("Inventory_Amount", "Taxable Amount"), ("Customer_GSTIN", "GSTIN") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteMargGSTR1FieldMappingsForInventory(CompanyId);
            UiHelper.AddMargGSTR1FieldMappingForInventory(CompanyId, fieldMappings.Select(m => new MargFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // Only the exact trimmed value "Local" counts as within state; the half rates are doubled.
            bool isLocal = "Local".Equals(row["LocalOrCentral"].ToString().Trim());
            // A blank or non-numeric rate leaves rate at 0. Example: "Local" with SGST_%age "9"
            // gives (true, 18). "Central" with IGST_%age "18" gives (false, 18). "local" in lower
            // case is read as not local.
            decimal.TryParse(row[isLocal ? "SGST_%age" : "IGST_%age"].ToString(), out decimal rate);
            return (isLocal, isLocal ? rate * 2 : rate);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
