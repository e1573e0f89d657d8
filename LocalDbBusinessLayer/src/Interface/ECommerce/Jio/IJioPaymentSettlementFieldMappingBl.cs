using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio payment settlement field mappings.
    /// </summary>
    public interface IJioPaymentSettlementFieldMappingBl
    {
        void AddJioPaymentSettlementFieldMapping(List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName);

        void DeleteJioPaymentSettlementFieldMappings();

        List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings();
    }
}
