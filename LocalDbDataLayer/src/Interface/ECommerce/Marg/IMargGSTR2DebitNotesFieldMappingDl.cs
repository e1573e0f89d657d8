using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 debit notes field mappings.
    /// </summary>
    public interface IMargGSTR2DebitNotesFieldMappingDl
    {
        void AddMargGSTR2DebitNotesFieldMapping(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR2DebitNotesFieldMappings();

        List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappings();
    }
}
