using System.Collections.Generic;
using BusinessEntity.SalesTemplate;

namespace LocalDbDataLayer.Interface.SalesTemplate
{
    /// <summary>
    /// Contract for one company's stored sales template field mappings.
    /// </summary>
    public interface ISalesTemplateFieldMappingDl
    {
        void AddSalesTemplateFieldMapping(List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName);

        void DeleteSalesTemplateFieldMappings();

        List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}
