/*
 * Contract that the Amazon B2C field-mapping class implements: add a mapping list with a user
 * name, delete, and read back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CFieldMappingBl
    {
        void AddAmazonB2CFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);
        void DeleteAmazonB2CFieldMappings();
        List<AmazonFieldMapping> GetAmazonB2CFieldMappings();
    }
}
