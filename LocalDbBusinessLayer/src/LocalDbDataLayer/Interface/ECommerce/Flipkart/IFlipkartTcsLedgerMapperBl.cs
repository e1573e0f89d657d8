/*
 * Declares a contract for marketplace TCS ledger mappings, with a list added under a user name,
 * read back whole, and removed without a filter.
 */
using BusinessEntity.ECommerce.Flipkart;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    public interface IFlipkartTcsLedgerMapperBl
    {
        void AddFlipkartTcsLedgerMapper(List<FlipkartTcsMapping> flipkartTcsMappings, string userName);
        List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper();
        void DeleteFlipkartTcsLedgerMapper();
    }
}
