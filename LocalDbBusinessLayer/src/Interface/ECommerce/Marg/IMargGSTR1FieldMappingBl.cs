using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 field mappings.
    /// </summary>
    public interface IMargGSTR1FieldMappingBl
    {
        void AddMargGSTR1FieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName);

        void DeleteMargGSTR1FieldMappings();

        List<MargFieldMapping> GetMargGSTR1FieldMappings();
    }
}
