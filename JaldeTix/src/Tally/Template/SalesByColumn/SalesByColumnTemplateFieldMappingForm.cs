/*
 * Stores and reloads named column mappings for a sales file laid out by column, then groups its
 * rows by invoice number into sales vouchers with sales ledger and tax lines. Loading and saving
 * go through UiHelper for the current CompanyId, with the same conversion between records and a
 * dictionary keyed by PririRa column name as the other template forms use. ShowNextForm keeps one
 * entity per distinct invoice number and fills its header from the first row with that number.
 * Each row's ledger amounts are added to that entity, and the list then opens SalesForm.
 */
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.SalesByColumnTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.SalesByColumn
{
    /// <summary>
    /// Maps the columns of a sales file laid out by column: one row (or several with the same number) a
    /// voucher, and every column that no field is mapped to a ledger holding its amount; tax ledgers
    /// become tax lines. The vouchers then go to the sales screen.
    /// </summary>
    public class SalesByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// Only header fields are named here; every amount comes from the ledger columns, so no
        /// amount field is listed.
        /// </summary>
        public SalesByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Sales By Column Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN",
                  "Place_of_Supply", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetSalesByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Key is PririRaColumnName and value SalesByColumnTemplateColumnName, the reverse of
            // ToFieldMappingList.
            return ToFieldMappingMap(UiHelper.GetSalesByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.SalesByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // Deleting before adding makes the save replace the template's stored set.
            UiHelper.DeleteSalesByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddSalesByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<SalesByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new SalesByColumnTemplateFieldMapping { PririRaColumnName = m.Key, SalesByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<SalesEntity> entities = new List<SalesEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Invoice_Number");
                // This is a linear search over the vouchers built so far, using an exact,
                // case-sensitive string match; rows whose number is null all join the same
                // voucher.
                SalesEntity entity = entities.FirstOrDefault(en => en.InvoiceNumber == number);
                if (entity == null)
                {
                    // Header fields come only from the first row with this number, and later rows'
                    // header values are ignored. InvoiceDate takes GetDate's result without
                    // .Value, so a missing date stays null instead of failing.
                    entity = new SalesEntity
                    {
                        VoucherType = GetValue(row, "Voucher_Type"),
                        InvoiceDate = GetDate(row, "Invoice_Date"),
                        InvoiceNumber = number,
                        CustomerName = GetValue(row, "Customer_Name"),
                        CustomerGstIn = GetValue(row, "Customer_GSTIN"),
                        PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                        Narration = GetValue(row, "Narration")
                    };
                    entities.Add(entity);
                }
                // Amounts accumulate across every row of the voucher. Example: two rows numbered
                // A1, the first with a sales ledger of 100 and a tax ledger of 18 and the second
                // with a sales ledger of 50, give one voucher with TotalAmount 168, two sales
                // ledger lines and one tax line.
                foreach (var ledgerAmount in GetLedgerAmounts(row))
                {
                    // The voucher's total is the sum of its ledger columns, as the next screen checks it.
                    entity.TotalAmount += ledgerAmount.Item2;
                    // Tax and non-tax ledgers both added to TotalAmount above; only the list they
                    // join differs.
                    if (IsTaxLedger(ledgerAmount.Item1))
                    {
                        entity.TaxEntities.Add(new TaxEntity { TaxName = ledgerAmount.Item1, TaxAmount = ledgerAmount.Item2 });
                    }
                    else
                    {
                        entity.SalesLedgerEntities.Add(new SalesLedgerEntity(ledgerAmount.Item1, ledgerAmount.Item2));
                    }
                }
            });
            // The next screen gets one entity per invoice number, in the order each number first
            // appeared.
            new SalesForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
