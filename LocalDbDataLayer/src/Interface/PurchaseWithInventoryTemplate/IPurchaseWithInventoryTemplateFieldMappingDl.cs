/*
 * Declares storage for the field mappings of purchase-with-inventory templates, which can be added
 * under a user name, read back, cleared, or listed by template name.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryTemplate;

namespace LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase with inventory template field mappings.
    /// </summary>
    public interface IPurchaseWithInventoryTemplateFieldMappingDl
    {
        void AddPurchaseWithInventoryTemplateFieldMapping(List<PurchaseWithInventoryTemplateFieldMapping> PurchaseWithInventoryTemplateFieldMappings, string userName);

        void DeletePurchaseWithInventoryTemplateFieldMappings();

        List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings();

        /// <summary>
        /// Gives only the names as plain strings, so a caller can list templates without loading
        /// every mapping.
        /// </summary>
        List<string> GetTemplateNames();
    }
}
