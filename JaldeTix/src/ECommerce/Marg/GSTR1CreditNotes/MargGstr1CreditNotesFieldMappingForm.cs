/*
 * Configures the shared field mapping screen for Marg GSTR-1 credit notes without item lines. The
 * constructor passes the title and note fields and copies the Marg settings. Mappings are loaded
 * and saved per company through the UI helper, and rows become credit notes in the credit notes
 * screen. Tax comes from the sheet's SGST and IGST percentage columns.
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
    /// Maps the Marg GSTR-1 credit note sheet's columns and turns its rows into credit notes, one per note number.
    /// </summary>
    public class MargGstr1CreditNotesFieldMappingForm : ECommerceFieldMappingForm
    {
        /// <summary>
        /// There is no item name, quantity, rate or unit field here, only Inventory_Amount.
        /// </summary>
        public MargGstr1CreditNotesFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MargGSTR1DataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, "Marg GSTR1 Credit Notes Field Mapping",
                  "Credit_Note_Date", "Credit_Note_Number", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Inventory_Amount", "Narration")
        {
            // Uses the sales ledger and customer name of each Marg setting, as the sales screens
            // do.
            Settings = dataSettings.MargSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.SalesLedger, Party = s.CustomerName, IsCommonParty = s.IsCommonCustomer, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.MargGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Reads the credit note store for the company, not the one for item lines. Returns
            // null when the helper returns null.
            return UiHelper.GetMargGSTR1CreditNotesFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.MargColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Credit_Note_Number and Invoice_Number both default to "Invoice No.", and both dates
            // default to "Invoice Date".
            return new List<(string Field, string Columns)> { ("Customer_Name", "Desc"), ("Invoice_Number", "Invoice No."), ("Invoice_Date", "Invoice Date"), ("Credit_Note_Number", "Invoice No."), ("Credit_Note_Date", "Invoice Date"), ("Inventory_Qty", "Quantity"), ("Inventory_Amount", "Taxable Amount"), ("Customer_GSTIN", "GSTIN") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteMargGSTR1CreditNotesFieldMappings(CompanyId);
            UiHelper.AddMargGSTR1CreditNotesFieldMapping(CompanyId, fieldMappings.Select(m => new MargFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row with an SGST rate is within the state; its half rate is doubled.
            decimal.TryParse(row["SGST_%age"].ToString(), out decimal sgstRate);
            decimal.TryParse(row["IGST_%age"].ToString(), out decimal igstRate);
            // Blank or unparsable cells count as 0. Example: SGST 2.5 gives (true, 5). SGST blank
            // and IGST 12 gives (false, 12). Both blank gives (false, 0).
            return sgstRate > 0 ? (true, sgstRate * 2) : (false, igstRate);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new CreditNotesForm(FileUtility, UiHelper, EntityMetadata, ToCreditNotes(lines));
        }
    }
}
