using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return field mappings.
    /// </summary>
    public interface IJioSalesReturnFieldMappingBl
    {
        void AddJioSalesReturnFieldMapping(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName);

        void DeleteJioSalesReturnFieldMappings();

        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings();
    }
}
