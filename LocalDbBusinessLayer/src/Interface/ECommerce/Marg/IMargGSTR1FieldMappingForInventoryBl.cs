using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 field mappings for inventory.
    /// </summary>
    public interface IMargGSTR1FieldMappingForInventoryBl
    {
        void AddMargGSTR1FieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR1FieldMappingsForInventory();

        List<MargFieldMapping> GetMargGSTR1FieldMappingsForInventory();
    }
}
