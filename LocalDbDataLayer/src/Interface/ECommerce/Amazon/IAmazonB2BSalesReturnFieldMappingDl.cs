/*
 * Declares add, read and argument-free delete of Amazon B2B sales-return field mappings, sharing
 * the AmazonFieldMapping type with the other Amazon mapping interfaces.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BSalesReturnFieldMappingDl
    {
        void AddAmazonB2BSalesReturnFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings();

        void DeleteAmazonB2BSalesReturnFieldMappings();
    }
}
