using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 credit notes field mappings for inventory.
    /// </summary>
    public interface IMargGSTR1CreditNotesFieldMappingForInventoryBl
    {
        void AddMargGSTR1CreditNotesFieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR1CreditNotesFieldMappingsForInventory();

        List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappingsForInventory();
    }
}
