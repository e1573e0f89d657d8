/*
 * Declares adding, deleting and reading stored purchase template field mappings, plus a separate
 * read that returns only template names as strings.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase template field mappings.
    /// </summary>
    public interface IPurchaseTemplateFieldMappingBl
    {
        void AddPurchaseTemplateFieldMapping(List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName);

        void DeletePurchaseTemplateFieldMappings();

        List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings();

        /// <summary>
        /// Returns names only, for callers that need the list of templates without loading every
        /// mapping.
        /// </summary>
        List<string> GetPurchaseTemplateNames();
    }
}
