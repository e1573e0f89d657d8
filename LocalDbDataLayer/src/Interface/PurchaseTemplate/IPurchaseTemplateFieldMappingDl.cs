/*
 * Declares a store for purchase template field mappings that saves a list under a user name,
 * deletes or reads back the stored set, and lists template names.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseTemplate;

namespace LocalDbDataLayer.Interface.PurchaseTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase template field mappings.
    /// </summary>
    public interface IPurchaseTemplateFieldMappingDl
    {
        void AddPurchaseTemplateFieldMapping(List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName);

        void DeletePurchaseTemplateFieldMappings();

        List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
