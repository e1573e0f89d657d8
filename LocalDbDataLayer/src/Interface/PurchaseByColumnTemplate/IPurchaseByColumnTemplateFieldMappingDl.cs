using System.Collections.Generic;
using BusinessEntity.PurchaseByColumnTemplate;

namespace LocalDbDataLayer.Interface.PurchaseByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase by column template field mappings.
    /// </summary>
    public interface IPurchaseByColumnTemplateFieldMappingDl
    {
        void AddPurchaseByColumnTemplateFieldMapping(List<PurchaseByColumnTemplateFieldMapping> purchaseByColumnTemplateFieldMappings, string userName);

        void DeletePurchaseByColumnTemplateFieldMappings();

        List<PurchaseByColumnTemplateFieldMapping> GetPurchaseByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
