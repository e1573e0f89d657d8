/*
 * Declares list-in, list-out calls for sales template field mappings, a parameterless delete, and
 * a lookup of template names as strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesTemplate;

namespace LocalDbBusinessLayer.Interface.SalesTemplate
{
    public interface ISalesTemplateFieldMappingBl
    {
        void AddSalesTemplateFieldMapping(List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName);
        void DeleteSalesTemplateFieldMappings();
        List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings();
        List<string> GetSalesTemplateNames();
    }
}
