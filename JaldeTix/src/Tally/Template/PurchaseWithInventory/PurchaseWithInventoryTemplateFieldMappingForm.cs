/*
 * Loads and saves per-company column mappings for a purchase with inventory template file, then
 * hands the mapping, the loaded data table and the file name to the purchase with inventory
 * questionnaire. No rows are parsed here; the questionnaire receives the raw table together with
 * the mapping.
 */
using BusinessEntity.Interface;
using BusinessEntity.PurchaseWithInventoryTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.PurchaseWithInventory
{
    /// <summary>
    /// Maps the columns of a purchase with inventory template file; the rows then go to the purchase
    /// with inventory template questionnaire, which asks for the ledgers.
    /// </summary>
    public class PurchaseWithInventoryTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the keys of the mapping dictionary that ShowNextForm passes on.
        /// </summary>
        public PurchaseWithInventoryTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Purchase With Inventory Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN",
                  "Place_of_Supply", "Purchase_Ledger_Name", "Inventory_Name", "HSN_Code", "Inventory_Qty",
                  "Inventory_Rate", "Inventory_UOM", "Inventory_Amount", "CGST_Rate", "CGST_Value", "SGST_Rate",
                  "SGST_Value", "IGST_Rate", "IGST_Value", "Cess_Value", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetPurchaseWithInventoryTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetPurchaseWithInventoryTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.PurchaseWithInventoryTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, runs before the add so that it
            // cannot reach the mappings just added.
            UiHelper.DeletePurchaseWithInventoryTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddPurchaseWithInventoryTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<PurchaseWithInventoryTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new PurchaseWithInventoryTemplateFieldMapping { PririRaColumnName = m.Key, PurchaseWithInventoryTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            // The dictionary is converted back to the stored list form, the table and file name
            // are passed on as they stand, and the with-inventory flag is set to true.
            PurchaseWithInventoryTemplateDataSettings purchaseWithInventoryTemplateDataSettings = new PurchaseWithInventoryTemplateDataSettings
            {
                PurchaseWithInventoryTemplateFieldMappingList = ToFieldMappingList(fieldMappings),
                PurchaseWithInventoryTemplateDataTable = TemplateDataTable,
                PurchaseWithInventoryTemplateFileName = TemplateFileName,
                PurchaseWithInventoryTemplateWithInventory = true
            };
            new PurchaseWithInventoryTemplateQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, purchaseWithInventoryTemplateDataSettings).Show();
        }
    }
}
