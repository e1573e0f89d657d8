/*
 * Declares a contract for sales-with-batch template field mappings that are added as a list under
 * a user name, cleared without arguments, read back as a list, and named by strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchTemplate
{
    public interface ISalesWithInventoryWithBatchTemplateFieldMappingBl
    {
        void AddSalesWithInventoryWithBatchTemplateFieldMapping(List<SalesWithInventoryWithBatchTemplateFieldMapping> salesWithInventoryWithBatchTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryWithBatchTemplateFieldMappings();
        List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings();
        List<string> GetSalesWithInventoryWithBatchTemplateNames();
    }
}
