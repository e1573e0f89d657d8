using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio field mappings.
    /// </summary>
    public interface IJioFieldMappingBl
    {
        void AddJioFieldMapping(List<JioFieldMapping> JioFieldMappings, string userName);

        void DeleteJioFieldMappings();

        List<JioFieldMapping> GetJioFieldMappings();
    }
}
