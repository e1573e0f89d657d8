/*
 * Contract for Amazon payment settlement field mappings, using its own
 * AmazonPaymentSettlementFieldMapping type for add with a user name, delete, and read.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonPaymentSettlementFieldMappingBl
    {
        void AddAmazonPaymentSettlementFieldMapping(List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName);
        void DeleteAmazonPaymentSettlementFieldMappings();
        List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings();
    }
}
