/*
 * Contract for appending, clearing and reading one company's Amazon B2C field mappings;
 * AmazonB2CFieldMappingDl implements it over SQLite.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CFieldMappingDl
    {
        void AddAmazonB2CFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        void DeleteAmazonB2CFieldMappings();

        List<AmazonFieldMapping> GetAmazonB2CFieldMappings();
    }
}
