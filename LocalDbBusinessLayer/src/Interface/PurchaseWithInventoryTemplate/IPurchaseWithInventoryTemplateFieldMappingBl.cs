/*
 * Declares a contract in which purchase template field mappings go in as one list with the acting
 * user name and come back as a list, next to a separate list of template names.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseWithInventoryTemplate
{
    public interface IPurchaseWithInventoryTemplateFieldMappingBl
    {
       void AddPurchaseWithInventoryTemplateFieldMapping(List<PurchaseWithInventoryTemplateFieldMapping> PurchaseWithInventoryTemplateFieldMappings, string userName);
       void DeletePurchaseWithInventoryTemplateFieldMappings();
       List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings();
       List<string> GetPurchaseWithInventoryTemplateNames();
    }
}
