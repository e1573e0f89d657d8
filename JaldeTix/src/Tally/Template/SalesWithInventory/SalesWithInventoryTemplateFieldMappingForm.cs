/*
 * Stores and reloads named column mappings for a sales with inventory template file and then
 * passes the chosen mapping, with the loaded rows, to the sales with inventory template
 * questionnaire. Mappings for the current CompanyId are read through UiHelper, turned into a
 * dictionary keyed by PririRa column name, and turned back into records on save. Rows are not read
 * here; the questionnaire gets the raw TemplateDataTable and a flag marking the data as carrying
 * inventory.
 */
using BusinessEntity.Interface;
using BusinessEntity.SalesWithInventoryTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.SalesWithInventory
{
    /// <summary>
    /// Maps the columns of a sales with inventory template file; the rows then go to the sales with
    /// inventory template questionnaire, which asks for the ledgers.
    /// </summary>
    public class SalesWithInventoryTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// Unlike the by-column layout, tax rates and values are named fields here, so they are
        /// read as mapped columns rather than as ledger columns.
        /// </summary>
        public SalesWithInventoryTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Sales With Inventory Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name",
                  "Buyer_Name", "Customer_GSTIN", "Place_of_Supply", "Sales_Ledger_Name", "Inventory_Name",
                  "HSN_Code", "Inventory_Qty", "Inventory_Rate", "Inventory_UOM", "Discount", "Inventory_Amount",
                  "CGST_Rate", "CGST_Value", "SGST_Rate", "SGST_Value", "IGST_Rate", "IGST_Value", "Cess_Value",
                  "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetSalesWithInventoryTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Key is PririRaColumnName and value SalesWithInventoryTemplateColumnName, the reverse
            // of ToFieldMappingList.
            return ToFieldMappingMap(UiHelper.GetSalesWithInventoryTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.SalesWithInventoryTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // Stored mappings are deleted first so the new list replaces them.
            UiHelper.DeleteSalesWithInventoryTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddSalesWithInventoryTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<SalesWithInventoryTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // One record per dictionary entry, so each PririRa column name appears once.
            return fieldMappings.Select(m => new SalesWithInventoryTemplateFieldMapping { PririRaColumnName = m.Key, SalesWithInventoryTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            // The mapping list is rebuilt from the dictionary passed in, not from stored records.
            // The inventory flag is always set to true by this form, and TemplateFileName is not
            // passed on, unlike the batch form.
            SalesWithInventoryTemplateDataSettings salesWithInventoryTemplateDataSettings = new SalesWithInventoryTemplateDataSettings
            {
                SalesWithInventoryTemplateFieldMappingList = ToFieldMappingList(fieldMappings),
                SalesWithInventoryTemplateDataTable = TemplateDataTable,
                SalesWithInventoryTemplateWithInventory = true
            };
            new SalesWithInventoryTemplateQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, salesWithInventoryTemplateDataSettings).Show();
        }
    }
}
