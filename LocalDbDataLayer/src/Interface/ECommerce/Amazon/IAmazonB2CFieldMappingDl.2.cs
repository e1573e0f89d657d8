/*
 * Declares add, read and parameterless delete of Amazon B2C field mappings as AmazonFieldMapping
 * lists, with the user name supplied on add.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CFieldMappingDl
    {
        void AddAmazonB2CFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        List<AmazonFieldMapping> GetAmazonB2CFieldMappings();

        void DeleteAmazonB2CFieldMappings();
    }
}
