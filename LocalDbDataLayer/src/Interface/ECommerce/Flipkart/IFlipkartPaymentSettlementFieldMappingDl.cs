using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart payment settlement field mappings.
    /// </summary>
    public interface IFlipkartPaymentSettlementFieldMappingDl
    {
        void AddFlipkartPaymentSettlementFieldMapping(List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings, string userName);

        void DeleteFlipkartPaymentSettlementFieldMappings();

        List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentSettlementFieldMappings();
    }
}
