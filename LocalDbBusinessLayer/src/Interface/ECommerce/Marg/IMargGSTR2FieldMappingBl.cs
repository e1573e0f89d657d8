using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 field mappings.
    /// </summary>
    public interface IMargGSTR2FieldMappingBl
    {
        void AddMargGSTR2FieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName);

        void DeleteMargGSTR2FieldMappings();

        List<MargFieldMapping> GetMargGSTR2FieldMappings();
    }
}
