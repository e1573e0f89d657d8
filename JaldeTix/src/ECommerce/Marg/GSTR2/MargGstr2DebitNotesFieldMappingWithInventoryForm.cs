/*
 * Configures the shared field mapping screen for Marg GSTR-2 debit notes with item lines. The
 * constructor passes the title and supplier side fields, copies the Marg purchase settings, and
 * the party and note prefixes are overridden to Supplier and Debit_Note. Mappings are loaded and
 * saved per company through the UI helper, and the lines open in the debit notes with inventory
 * screen.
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

namespace JaldeTix.ECommerce.Marg.GSTR2
{
    /// <summary>
    /// Maps the Marg GSTR-2 debit note sheet's columns and turns each row into an item line of a debit note.
    /// </summary>
    public class MargGstr2DebitNotesFieldMappingWithInventoryForm : ECommerceFieldMappingForm
    {
        public MargGstr2DebitNotesFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MargGSTR2DataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataTable, "Marg GSTR2 Debit Notes Field Mapping",
                  "Debit_Note_Date", "Debit_Note_Number", "Invoice_Date", "Invoice_Number", "Order_Id", "Supplier_Name", "Supplier_GSTIN", "Place_of_Supply", "Inventory_Name", "Hsn_Code", "Inventory_Qty", "Inventory_Rate", "Unit", "Inventory_Amount", "Narration")
        {
            // The purchase side of each Marg setting is used: PurchaseLedger fills Ledger,
            // SupplierName fills Party and IsCommonSupplier fills IsCommonParty.
            Settings = dataSettings.MargSettingsList.Select(s => new Setting { StateName = s.StateName, TaxRate = s.TaxRate, VoucherType = s.VoucherType, Ledger = s.PurchaseLedger, Party = s.SupplierName, IsCommonParty = s.IsCommonSupplier, IsCommonGstLedger = s.IsCommonGstLedger }).ToList();
            GstLedgerSettings = dataSettings.MargGstLedgerSettingsList.Select(g => (g.TaxRate, g.CGST, g.SGST, g.IGST)).ToList();
        }

        /// <summary>
        /// Matches the prefix of the Supplier_Name and Supplier_GSTIN fields passed to the base.
        /// </summary>
        protected override string PartyField => "Supplier";

        /// <summary>
        /// Matches the prefix of the Debit_Note_Date and Debit_Note_Number fields.
        /// </summary>
        protected override string NoteField => "Debit_Note";

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            return UiHelper.GetMargGSTR2DebitNotesFieldMappingsForInventory(CompanyId)?.Select(m => (m.PririRaColumnName, m.MargColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // Marg's "Invoice No." feeds Invoice_Number, Order_Id and Debit_Note_Number alike, and
            // "Invoice Date" feeds both dates.
            return new List<(string Field, string Columns)> { ("Supplier_Name", "Desc"), ("Invoice_Number", "Invoice No."), ("Invoice_Date", "Invoice Date"), ("Order_Id", "Invoice No."), ("Supplier_GSTIN", "GSTIN"), ("Debit_Note_Date", "Invoice Date"), ("Debit_Note_Number", "Invoice No."), ("Inventory_Qty", "Quantity"), ("Inventory_Amount", "Taxable Amount") };
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteMargGSTR2DebitNotesFieldMappingsForInventory(CompanyId);
            UiHelper.AddMargGSTR2DebitNotesFieldMappingForInventory(CompanyId, fieldMappings.Select(m => new MargFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // A row with an SGST rate is within the state; its half rate is doubled.
            decimal.TryParse(row["SGST_%age"].ToString(), out decimal sgstRate);
            decimal.TryParse(row["IGST_%age"].ToString(), out decimal igstRate);
            // Blank or unparsable cells count as 0. Example: SGST 9 gives (true, 18). SGST blank
            // and IGST 5 gives (false, 5).
            return sgstRate > 0 ? (true, sgstRate * 2) : (false, igstRate);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            // The lines are turned into debit notes by ToDebitNotesWithInventory before the screen
            // opens.
            return new DebitNotesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToDebitNotesWithInventory(lines));
        }
    }
}
