/*
 * Contract for appending, clearing and reading one company's Amazon B2B field mappings;
 * AmazonB2BFieldMappingDl implements it over SQLite.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BFieldMappingDl
    {
        void AddAmazonB2BFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        void DeleteAmazonB2BFieldMappings();

        List<AmazonFieldMapping> GetAmazonB2BFieldMappings();
    }
}
