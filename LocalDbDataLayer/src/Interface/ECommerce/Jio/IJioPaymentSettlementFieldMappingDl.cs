using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio payment settlement field mappings.
    /// </summary>
    public interface IJioPaymentSettlementFieldMappingDl
    {
        void AddJioPaymentSettlementFieldMapping(List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName);

        void DeleteJioPaymentSettlementFieldMappings();

        List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings();
    }
}
