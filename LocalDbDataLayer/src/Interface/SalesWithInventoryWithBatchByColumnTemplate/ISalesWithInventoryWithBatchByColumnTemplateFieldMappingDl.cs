/*
 * Defines the storage contract for by-column sales-with-inventory-with-batch template field
 * mappings. It has the same add, fetch-all, template-name and clear-all shape as the other sales
 * field-mapping contracts.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryWithBatchByColumnTemplate
{
    public interface ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl
    {
        void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(
            List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> salesWithInventoryTemplateFieldMappings,
            string userName);

        void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings();

        List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping>
            GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings();

        /// <summary>
        /// Template names come back as their own string list, separate from the full mapping
        /// objects returned by the getter above.
        /// </summary>
        List<string> GetTemplateNames();
    }
}
