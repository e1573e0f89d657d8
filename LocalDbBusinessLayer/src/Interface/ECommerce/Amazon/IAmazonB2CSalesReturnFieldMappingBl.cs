/*
 * Contract for Amazon B2C sales-return field mappings. It uses the shared AmazonFieldMapping type
 * for add with a user name, delete, and read.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSalesReturnFieldMappingBl
    {
        void AddAmazonB2CSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName);
        void DeleteAmazonB2CSalesReturnFieldMappings();
        List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings();
    }
}
