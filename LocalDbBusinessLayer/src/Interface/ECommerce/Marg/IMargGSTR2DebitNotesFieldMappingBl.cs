using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 debit notes field mappings.
    /// </summary>
    public interface IMargGSTR2DebitNotesFieldMappingBl
    {
        void AddMargGSTR2DebitNotesFieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName);

        void DeleteMargGSTR2DebitNotesFieldMappings();

        List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappings();
    }
}
