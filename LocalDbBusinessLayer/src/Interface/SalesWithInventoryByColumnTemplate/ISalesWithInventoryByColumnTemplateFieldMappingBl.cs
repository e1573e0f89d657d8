/*
 * Declares a contract to add, clear and read sales column-template field mappings with inventory
 * as lists, and to list their template names as strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryByColumnTemplate
{
    public interface ISalesWithInventoryByColumnTemplateFieldMappingBl
    {
        /// <summary>
        /// The user name is passed once for the whole list rather than once per mapping.
        /// </summary>
        void AddSalesWithInventoryByColumnTemplateFieldMapping(List<SalesWithInventoryByColumnTemplateFieldMapping> salesWithInventoryByColumnTemplateFieldMappings, string userName);
        void DeleteSalesWithInventoryByColumnTemplateFieldMappings();
        List<SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings();
        List<string> GetSalesWithInventoryByColumnTemplateNames();
    }
}
