using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return field mappings for inventory.
    /// </summary>
    public interface IJioSalesReturnFieldMappingForInventoryDl
    {
        void AddJioSalesReturnFieldMappingForInventory(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName);

        void DeleteJioSalesReturnFieldMappingsForInventory();

        List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory();
    }
}
