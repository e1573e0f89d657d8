using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return field mappings for inventory.
    /// </summary>
    public interface IJioSalesReturnFieldMappingForInventoryBl
    {
        void AddJioSalesReturnFieldMappingForInventory(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName);

        void DeleteJioSalesReturnFieldMappingsForInventory();

        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory();
    }
}
