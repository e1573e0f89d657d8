using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 field mappings for inventory.
    /// </summary>
    public interface IMargGSTR2FieldMappingForInventoryBl
    {
        void AddMargGSTR2FieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR2FieldMappingsForInventory();

        List<MargFieldMapping> GetMargGSTR2FieldMappingsForInventory();
    }
}
