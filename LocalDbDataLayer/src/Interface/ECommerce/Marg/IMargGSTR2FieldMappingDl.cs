using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 field mappings.
    /// </summary>
    public interface IMargGSTR2FieldMappingDl
    {
        void AddMargGSTR2FieldMapping(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR2FieldMappings();

        List<MargFieldMapping> GetMargGSTR2FieldMappings();
    }
}
