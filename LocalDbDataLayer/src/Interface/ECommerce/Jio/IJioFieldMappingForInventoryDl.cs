using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio field mappings for inventory.
    /// </summary>
    public interface IJioFieldMappingForInventoryDl
    {
        void AddJioFieldMappingForInventory(List<JioFieldMapping> JioFieldMappings, string userName);

        void DeleteJioFieldMappingsForInventory();

        List<JioFieldMapping> GetJioFieldMappingsForInventory();
    }
}
