using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart TCS ledger mappings.
    /// </summary>
    public interface IFlipkartTcsLedgerMapperDl
    {
        void AddFlipkartTcsLedgerMapper(List<FlipkartTcsMapping> flipkartTcsMappings, string userName);

        void DeleteFlipkartTcsLedgerMapper();

        List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper();
    }
}
