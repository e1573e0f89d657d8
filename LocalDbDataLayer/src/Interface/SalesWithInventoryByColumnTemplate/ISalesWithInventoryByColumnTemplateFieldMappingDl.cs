/*
 * Defines the storage contract for by-column sales-with-inventory template field mappings. A
 * caller saves a batch of mappings together with a user name, reads all stored mappings back,
 * lists template names, or clears all mappings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryByColumnTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryByColumnTemplate
{
    public interface ISalesWithInventoryByColumnTemplateFieldMappingDl
    {
        void AddSalesWithInventoryByColumnTemplateFieldMapping(
            List<SalesWithInventoryByColumnTemplateFieldMapping> salesWithInventoryTemplateFieldMappings,
            string userName);

        /// <summary>
        /// This method takes no arguments, so the contract has no way to delete one template's
        /// mappings on their own.
        /// </summary>
        void DeleteSalesWithInventoryByColumnTemplateFieldMappings();

        List<SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
