using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 debit notes field mappings for inventory.
    /// </summary>
    public interface IMargGSTR2DebitNotesFieldMappingForInventoryBl
    {
        void AddMargGSTR2DebitNotesFieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR2DebitNotesFieldMappingsForInventory();

        List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappingsForInventory();
    }
}
