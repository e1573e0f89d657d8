/*
 * Declares a contract for batch column-template purchase field mappings: a list is added under a
 * user name, cleared, or read back, and template names are returned as strings.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseWithInventoryWithBatchByColumnTemplate
{
    public interface IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl
    {
        void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, string userName);
        void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
        List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
        /// <summary>
        /// This call returns the names as bare strings, not as mapping objects.
        /// </summary>
        List<string> GetPurchaseWithInventoryWithBatchByColumnTemplateNames();
    }
}
