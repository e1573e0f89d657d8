/*
 * Declares a contract for sales-with-inventory template field mappings: a list is added with the
 * acting user name, removed without arguments, read back as a list, and named by strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryTemplate
{
    public interface ISalesWithInventoryTemplateFieldMappingBl
    {
        void AddSalesWithInventoryTemplateFieldMapping(List<SalesWithInventoryTemplateFieldMapping> SalesWithInventoryTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryTemplateFieldMappings();
        List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings();
        List<string> GetSalesWithInventoryTemplateNames();
    }
}
