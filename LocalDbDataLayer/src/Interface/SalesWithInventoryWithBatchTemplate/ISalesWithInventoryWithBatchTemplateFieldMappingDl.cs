/*
 * Defines the storage contract for sales-with-inventory-with-batch template field mappings. A list
 * is saved under a user name, and a caller can read all mappings back, list template names, or
 * delete them all.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryWithBatchTemplate
{
    public interface ISalesWithInventoryWithBatchTemplateFieldMappingDl
    {
        void AddSalesWithInventoryWithBatchTemplateFieldMapping(
            List<SalesWithInventoryWithBatchTemplateFieldMapping> salesWithInventoryWithBatchTemplateFieldMappings,
            string userName);

        void DeleteSalesWithInventoryWithBatchTemplateFieldMappings();

        List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
