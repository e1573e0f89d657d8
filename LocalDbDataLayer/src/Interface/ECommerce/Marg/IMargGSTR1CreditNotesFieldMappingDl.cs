using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 credit notes field mappings.
    /// </summary>
    public interface IMargGSTR1CreditNotesFieldMappingDl
    {
        void AddMargGSTR1CreditNotesFieldMapping(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR1CreditNotesFieldMappings();

        List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings();
    }
}
