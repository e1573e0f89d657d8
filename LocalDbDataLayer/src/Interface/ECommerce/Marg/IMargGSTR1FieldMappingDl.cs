using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 field mappings.
    /// </summary>
    public interface IMargGSTR1FieldMappingDl
    {
        void AddMargGSTR1FieldMapping(List<MargFieldMapping> margFieldMappings, string userName);

        void DeleteMargGSTR1FieldMappings();

        List<MargFieldMapping> GetMargGSTR1FieldMappings();
    }
}
