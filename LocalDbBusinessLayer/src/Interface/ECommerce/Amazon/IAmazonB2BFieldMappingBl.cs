/*
 * Contract that the Amazon B2B field-mapping class implements: add a mapping list with a user
 * name, delete, and read back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BFieldMappingBl
    {
        void AddAmazonB2BFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);
        void DeleteAmazonB2BFieldMappings();
        List<AmazonFieldMapping> GetAmazonB2BFieldMappings();
    }
}
