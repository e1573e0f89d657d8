/*
 * Stores and reloads named column mappings for a sales with inventory with batch template file and
 * then passes the chosen mapping, with the loaded rows and the file name, to the matching
 * questionnaire. Mappings for the current CompanyId are read through UiHelper, turned into a
 * dictionary keyed by PririRa column name, and turned back into records on save. Rows are not read
 * here; the questionnaire works from the raw TemplateDataTable.
 */
using BusinessEntity.Interface;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.SalesWithInventoryWithBatch
{
    /// <summary>
    /// Maps the columns of a sales with inventory with batch template file; the rows then go to the
    /// sales with inventory with batch template questionnaire, which asks for the ledgers.
    /// </summary>
    public class SalesWithInventoryWithBatchTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// Batch, godown and tax fields are all named here, so each is read from a mapped column
        /// rather than a ledger column.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Sales With Inventory With Batch Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name",
                  "Buyer_Name", "Customer_GSTIN", "Place_of_Supply", "Sales_Ledger_Name", "Inventory_Name",
                  "HSN_Code", "Inventory_Qty", "Inventory_Rate", "Inventory_UOM", "Discount", "Inventory_Amount",
                  "Batch_Number", "Godown_Name", "Mfg_Date", "Expiry_Date", "CGST_Rate", "CGST_Value", "SGST_Rate",
                  "SGST_Value", "IGST_Rate", "IGST_Value", "Cess_Value", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetSalesWithInventoryWithBatchTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Key is PririRaColumnName and value SalesWithInventoryWithBatchTemplateColumnName,
            // the reverse of ToFieldMappingList.
            return ToFieldMappingMap(UiHelper.GetSalesWithInventoryWithBatchTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.SalesWithInventoryWithBatchTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The template's stored mappings are deleted first so the added list replaces them.
            UiHelper.DeleteSalesWithInventoryWithBatchTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddSalesWithInventoryWithBatchTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<SalesWithInventoryWithBatchTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // One record per dictionary entry, so each PririRa column name appears once.
            return fieldMappings.Select(m => new SalesWithInventoryWithBatchTemplateFieldMapping { PririRaColumnName = m.Key, SalesWithInventoryWithBatchTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            // The mapping list comes from the dictionary passed in, not from stored records.
            // Unlike the sales with inventory form, TemplateFileName also goes along, and the
            // inventory flag is always set to true.
            SalesWithInventoryWithBatchTemplateDataSettings salesWithInventoryWithBatchTemplateDataSettings = new SalesWithInventoryWithBatchTemplateDataSettings
            {
                SalesWithInventoryWithBatchTemplateFieldMappingList = ToFieldMappingList(fieldMappings),
                SalesWithInventoryWithBatchTemplateDataTable = TemplateDataTable,
                SalesWithInventoryWithBatchTemplateFileName = TemplateFileName,
                SalesWithInventoryWithBatchTemplateWithInventory = true
            };
            new SalesWithInventoryWithBatchTemplateQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, salesWithInventoryWithBatchTemplateDataSettings).Show();
        }
    }
}
