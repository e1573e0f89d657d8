using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio field mappings for inventory.
    /// </summary>
    public interface IJioFieldMappingForInventoryBl
    {
        void AddJioFieldMappingForInventory(List<JioFieldMapping> JioFieldMappings, string userName);

        void DeleteJioFieldMappingsForInventory();

        List<JioFieldMapping> GetJioFieldMappingsForInventory();
    }
}
