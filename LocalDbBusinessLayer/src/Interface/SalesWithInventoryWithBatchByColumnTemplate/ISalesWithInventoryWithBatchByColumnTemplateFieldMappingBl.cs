/*
 * Declares a contract for batch column-template sales field mappings: the whole list is added
 * under one user name, cleared without a filter, read back as a list, and template names come back
 * as strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchByColumnTemplate
{
    public interface ISalesWithInventoryWithBatchByColumnTemplateFieldMappingBl
    {
        void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> salesWithInventoryWithBatchByColumnTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
        List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
        List<string> GetSalesWithInventoryWithBatchByColumnTemplateNames();
    }
}
