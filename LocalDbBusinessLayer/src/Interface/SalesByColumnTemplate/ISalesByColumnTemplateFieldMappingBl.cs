/*
 * Declares list-based add, clear and read calls for sales column-template field mappings, plus a
 * call that returns the template names as strings.
 */
using System.Collections.Generic;
using BusinessEntity.SalesByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.SalesByColumnTemplate
{
    public interface ISalesByColumnTemplateFieldMappingBl
    {
        void AddSalesByColumnTemplateFieldMapping(List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName);
        void DeleteSalesByColumnTemplateFieldMappings();
        List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings();
        List<string> GetSalesByColumnTemplateNames();
    }
}
