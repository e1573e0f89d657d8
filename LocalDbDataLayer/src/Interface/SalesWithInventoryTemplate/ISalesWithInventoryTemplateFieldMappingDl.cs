/*
 * Defines the storage contract for sales-with-inventory template field mappings, in the same shape
 * as the by-column variant. A caller adds a list under a user name, fetches all mappings, lists
 * template names, or clears everything.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryTemplate
{
    public interface ISalesWithInventoryTemplateFieldMappingDl
    {
        void AddSalesWithInventoryTemplateFieldMapping(List<SalesWithInventoryTemplateFieldMapping> SalesWithInventoryTemplateFieldMappings,string userName);

        void DeleteSalesWithInventoryTemplateFieldMappings();

        List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
