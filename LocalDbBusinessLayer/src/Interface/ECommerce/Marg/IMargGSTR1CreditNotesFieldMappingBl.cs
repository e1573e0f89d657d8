using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 credit notes field mappings.
    /// </summary>
    public interface IMargGSTR1CreditNotesFieldMappingBl
    {
        void AddMargGSTR1CreditNotesFieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName);

        void DeleteMargGSTR1CreditNotesFieldMappings();

        List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings();
    }
}
