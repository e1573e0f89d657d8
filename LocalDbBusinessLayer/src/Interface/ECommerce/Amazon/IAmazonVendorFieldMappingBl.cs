/*
 * Contract that the Amazon vendor field-mapping class implements: add a list of AmazonFieldMapping
 * with a user name, delete, and read back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonVendorFieldMappingBl
    {
        void AddAmazonVendorFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);
        void DeleteAmazonVendorFieldMappings();
        List<AmazonFieldMapping> GetAmazonVendorFieldMappings();
    }
}
