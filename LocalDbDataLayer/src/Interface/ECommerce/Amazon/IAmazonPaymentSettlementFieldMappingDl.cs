/*
 * Declares local storage for Amazon payment-settlement field mappings, which use their own
 * AmazonPaymentSettlementFieldMapping type rather than AmazonFieldMapping: add with a user name,
 * read, and parameterless delete.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonPaymentSettlementFieldMappingDl
    {
        void AddAmazonPaymentSettlementFieldMapping(List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName);

        List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings();

        void DeleteAmazonPaymentSettlementFieldMappings();
    }
}
