using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;

namespace LocalDbDataLayer.Interface.PurchaseWithInventoryByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase with inventory by column template field mappings.
    /// </summary>
    public interface IPurchaseWithInventoryByColumnTemplateFieldMappingDl
    {
        void AddPurchaseWithInventoryByColumnTemplateFieldMapping(List<PurchaseWithInventoryByColumnTemplateFieldMapping> PurchaseWithInventoryByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseWithInventoryByColumnTemplateFieldMappings();

        List<PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
