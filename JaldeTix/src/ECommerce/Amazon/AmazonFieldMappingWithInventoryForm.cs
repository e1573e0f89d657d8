/*
 * Base for the Amazon field mapping screens that map report columns to voucher fields. The
 * constructor picks the fields to map, adding the credit note fields for sales returns. It also
 * copies the questionnaire's per-state and per-rate rows into the base Settings and
 * GstLedgerSettings. Derived screens take the default column names and the tax reading below
 * unless they override them.
 */
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon
{
    /// <summary>
    /// The Amazon report's columns and rates, and the questionnaire's settings that every Amazon
    /// field mapping screen turns the report rows into vouchers with.
    /// </summary>
    public abstract class AmazonFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// A sales return maps fourteen fields, with Credit_Note_Number and Credit_Note_Date first.
        /// Sales maps the other twelve.
        /// </summary>
        protected AmazonFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, AmazonDataSettings dataSettings, DataTable dataTable, string title, bool isSalesReturn)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, title, isSalesReturn
                  ? new[] { "Credit_Note_Number", "Credit_Note_Date", "Invoice_Number", "Invoice_Date", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Amount", "Narration" }
                  : new[] { "Invoice_Number", "Invoice_Date", "Order_Id", "Order_Date", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Amount", "Narration" })
        {
            // One Setting per questionnaire row: SalesLedger becomes Ledger and CustomerName
            // becomes Party.
            Settings = dataSettings.AmazonSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            // Tuple order is rate, then CGST, SGST and IGST ledgers.
            GstLedgerSettings = dataSettings.AmazonGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Every field except Narration has a default Amazon header. The credit note pairs are
            // listed even for sales screens.
            return new List<(string Field, string Columns)> { ("Invoice_Number", "Invoice Number"), ("Invoice_Date", "Invoice Date"), ("Order_Id", "Order Id"), ("Order_Date", "Order Date"), ("Customer_Name", "Buyer Name"), ("Customer_GSTIN", "Customer Bill To Gstid"), ("Place_of_Supply", "Ship To State"), ("Inventory_Name", "Sku"), ("Hsn_Code", "Hsn/sac"), ("Inventory_Qty", "Quantity"), ("Inventory_Amount", "Tax Exclusive Gross"), ("Credit_Note_Number", "Credit Note No"), ("Credit_Note_Date", "Credit Note Date") };
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row with an SGST rate is within the state; its half rate is doubled.
            // The report gives rates as fractions: 0.09 becomes 18.
            decimal.TryParse(row["Sgst Rate"].ToString(), out decimal sgstRate);
            // A failed parse leaves the rate at 0.
            decimal.TryParse(row["Igst Rate"].ToString(), out decimal igstRate);
            // With no SGST the row is interstate, so an IGST of 0.18 gives (false, 18). If both
            // rates fail to parse, the result is (false, 0).
            return sgstRate > 0 ? (true, sgstRate * 2 * 100) : (false, igstRate * 100);
        }
    }
}
