using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;

namespace LocalDbDataLayer.Interface.PurchaseWithInventoryWithBatchByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase with inventory with batch by column template field mappings.
    /// </summary>
    public interface IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl
    {
        void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();

        List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
