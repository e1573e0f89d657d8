using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return field mappings.
    /// </summary>
    public interface IJioSalesReturnFieldMappingDl
    {
        void AddJioSalesReturnFieldMapping(List<JioSalesReturnFieldMapping> jioFieldMappings, string userName);

        void DeleteJioSalesReturnFieldMappings();

        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings();
    }
}
