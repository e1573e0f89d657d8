using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio field mappings.
    /// </summary>
    public interface IJioFieldMappingDl
    {
        void AddJioFieldMapping(List<JioFieldMapping> jioFieldMappings, string userName);

        void DeleteJioFieldMappings();

        List<JioFieldMapping> GetJioFieldMappings();
    }
}
