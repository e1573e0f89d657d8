/*
 * Loads and saves per-company column mappings for a purchase template file, then hands the
 * mapping, the loaded data table and the file name to the purchase template questionnaire. Unlike
 * the by-column forms, no rows are read here; the questionnaire receives the raw table and the
 * mapping.
 */
using BusinessEntity.Interface;
using BusinessEntity.PurchaseTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.Purchase
{
    /// <summary>
    /// Maps the columns of a purchase template file; the rows then go to the purchase template
    /// questionnaire, which asks for the ledgers.
    /// </summary>
    public class PurchaseTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the keys of the mapping dictionary that ShowNextForm passes on.
        /// </summary>
        public PurchaseTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Purchase Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN",
                  "Place_of_Supply", "Taxable_Amount", "CGST_Rate", "CGST_Value", "SGST_Rate", "SGST_Value",
                  "IGST_Rate", "IGST_Value", "Cess_Value", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetPurchaseTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetPurchaseTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.PurchaseTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, runs before the add so that it
            // cannot reach the mappings just added.
            UiHelper.DeletePurchaseTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddPurchaseTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<PurchaseTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new PurchaseTemplateFieldMapping { PririRaColumnName = m.Key, PurchaseTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            // The mapping dictionary is converted back to the stored list form, so the
            // questionnaire sees the same shape as a saved template. TemplateDataTable is passed
            // on as it stands.
            PurchaseTemplateDataSettings purchaseTemplateDataSettings = new PurchaseTemplateDataSettings
            {
                PurchaseTemplateFieldMappingList = ToFieldMappingList(fieldMappings),
                PurchaseTemplateDataTable = TemplateDataTable,
                PurchaseTemplateFileName = TemplateFileName
            };
            new PurchaseTemplateQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, purchaseTemplateDataSettings).Show();
        }
    }
}
