using System.Collections.Generic;
using BusinessEntity.SalesByColumnTemplate;

namespace LocalDbDataLayer.Interface.SalesByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored sales by column template field mappings.
    /// </summary>
    public interface ISalesByColumnTemplateFieldMappingDl
    {
        void AddSalesByColumnTemplateFieldMapping(List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName);

        void DeleteSalesByColumnTemplateFieldMappings();

        List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
