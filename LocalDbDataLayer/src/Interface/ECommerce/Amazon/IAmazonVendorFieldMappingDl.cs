/*
 * Declares add, read and parameterless delete of Amazon vendor field mappings, stored as
 * AmazonFieldMapping lists and added with a user name.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonVendorFieldMappingDl
    {
        void AddAmazonVendorFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        List<AmazonFieldMapping> GetAmazonVendorFieldMappings();

        void DeleteAmazonVendorFieldMappings();
    }
}
