/*
 * Supplies the Flipkart screens with their target fields, default report columns, questionnaire
 * settings and per-row GST reading, and leaves each subclass to choose the mapping store and the
 * upload screen. The constructor converts the Flipkart data settings into the base's Setting list
 * and GST ledger tuples, so the base works only with those shapes.
 */
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart
{
    /// <summary>
    /// The Flipkart report's columns and rates, and the questionnaire's settings that every Flipkart
    /// field mapping screen turns the report rows into vouchers with.
    /// </summary>
    public abstract class FlipkartFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// When isSalesReturn is true the field list gains Credit_Note_Number and Credit_Note_Date
        /// at its head; otherwise neither is listed.
        /// </summary>
        protected FlipkartFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, FlipkartDataSettings dataSettings, DataTable dataTable, string title, bool isSalesReturn)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, title, isSalesReturn
                  ? new[] { "Credit_Note_Number", "Credit_Note_Date", "Invoice_Number", "Invoice_Date", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Amount", "Narration" }
                  : new[] { "Invoice_Number", "Invoice_Date", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Amount", "Narration" })
        {
            // Each questionnaire row keeps its state and tax rate; its sales ledger becomes Ledger
            // and its customer name becomes Party.
            Settings = dataSettings.FlipkartSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.FlipkartGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // The credit note number and date default to the same invoice ID and date columns as
            // the invoice. These entries are in the list for sales screens too. Customer_Name and
            // Narration have no default column.
            return new List<(string Field, string Columns)> { ("Invoice_Number", "Buyer Invoice ID"), ("Invoice_Date", "Buyer Invoice Date"), ("Order_Id", "Order ID"), ("Order_Date", "Order Date"), ("Customer_GSTIN", "Customer's GSTIN"), ("Place_of_Supply", "Customer's Delivery State"), ("Inventory_Name", "SKU"), ("Hsn_Code", "HSN Code"), ("Inventory_Qty", "Item Quantity"), ("Inventory_Amount", "Taxable Value (Final Invoice Amount -Taxes)"), ("Credit_Note_Number", "Buyer Invoice ID"), ("Credit_Note_Date", "Buyer Invoice Date") };
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row with an SGST rate is within the state; its half rate is doubled.
            decimal.TryParse(row["SGST Rate (or UTGST as applicable)"].ToString(), out decimal sgstRate);
            decimal.TryParse(row["Igst Rate"].ToString(), out decimal igstRate);
            // Worked: SGST 9 gives (true, 18). A blank or unparseable SGST cell reads as 0, so
            // IGST 18 gives (false, 18), and both blank gives (false, 0).
            return sgstRate > 0 ? (true, sgstRate * 2) : (false, igstRate);
        }
    }
}
