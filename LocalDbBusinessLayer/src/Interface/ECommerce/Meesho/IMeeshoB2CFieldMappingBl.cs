using System.Collections.Generic;
using BusinessEntity.ECommerce.Meesho;

namespace LocalDbBusinessLayer.Interface.ECommerce.Meesho
{
    /// <summary>
    /// Contract for one company's stored Meesho B2C field mappings.
    /// </summary>
    public interface IMeeshoB2CFieldMappingBl
    {
        void AddMeeshoB2CFieldMapping(List<MeeshoFieldMapping> meeshoFieldMappings, string userName);

        void DeleteMeeshoB2CFieldMappings();

        List<MeeshoFieldMapping> GetMeeshoB2CFieldMappings();
    }
}
