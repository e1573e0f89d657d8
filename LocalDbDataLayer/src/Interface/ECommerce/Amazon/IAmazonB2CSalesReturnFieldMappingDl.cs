/*
 * Declares add, read and argument-free delete of Amazon B2C sales-return field mappings, reusing
 * the AmazonFieldMapping type shared by the other Amazon mapping interfaces.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSalesReturnFieldMappingDl
    {
        void AddAmazonB2CSalesReturnFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings();

        void DeleteAmazonB2CSalesReturnFieldMappings();
    }
}
