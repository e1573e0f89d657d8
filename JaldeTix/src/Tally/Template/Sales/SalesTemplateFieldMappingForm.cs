/*
 * Stores and reloads named column mappings for a sales template file and then hands the chosen
 * mapping, with the loaded rows, to the sales template questionnaire. Mappings for the current
 * CompanyId are read through UiHelper, turned into a dictionary keyed by PririRa column name, and
 * turned back into records on save. No row is read here: the questionnaire receives the raw
 * TemplateDataTable along with the mapping list.
 */
using BusinessEntity.Interface;
using BusinessEntity.SalesTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.Sales
{
    /// <summary>
    /// Maps the columns of a sales template file; the rows then go to the sales template questionnaire,
    /// which asks for the ledgers.
    /// </summary>
    public class SalesTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        public SalesTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Sales Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN",
                  "Place_of_Supply", "Taxable_Amount", "CGST_Rate", "CGST_Value", "SGST_Rate", "SGST_Value",
                  "IGST_Rate", "IGST_Value", "Cess_Value", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetSalesTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // PririRaColumnName is the key and SalesTemplateColumnName the value, the reverse of
            // ToFieldMappingList.
            return ToFieldMappingMap(UiHelper.GetSalesTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.SalesTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The template's stored mappings are deleted first, so the added list replaces them
            // rather than joining them.
            UiHelper.DeleteSalesTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddSalesTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<SalesTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // One record per dictionary entry, so no PririRa column name repeats in the list.
            return fieldMappings.Select(m => new SalesTemplateFieldMapping { PririRaColumnName = m.Key, SalesTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            // The mapping list is rebuilt from the dictionary passed in rather than from stored
            // records, and the data table is passed on without being read here.
            SalesTemplateDataSettings salesTemplateDataSettings = new SalesTemplateDataSettings
            {
                SalesTemplateFieldMappingList = ToFieldMappingList(fieldMappings),
                SalesTemplateDataTable = TemplateDataTable
            };
            new SalesTemplateQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, salesTemplateDataSettings).Show();
        }
    }
}
