/*
 * Declares a contract for purchase column-template field mappings: they are added as a whole list
 * under one user name, cleared, read back as a list, and their template names are returned as
 * plain strings.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseWithInventoryByColumnTemplate
{
    public interface IPurchaseWithInventoryByColumnTemplateFieldMappingBl
    {
        void AddPurchaseWithInventoryByColumnTemplateFieldMapping(List<PurchaseWithInventoryByColumnTemplateFieldMapping> purchaseWithInventoryByColumnTemplateFieldMappings,string userName);
        /// <summary>
        /// This call takes no arguments, so a caller cannot choose which mappings are removed.
        /// </summary>
        void DeletePurchaseWithInventoryByColumnTemplateFieldMappings();
        List<PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings();
        List<string> GetPurchaseWithInventoryByColumnTemplateNames();
    }
}
