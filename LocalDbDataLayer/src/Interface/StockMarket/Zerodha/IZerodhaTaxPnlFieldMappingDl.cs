/*
 * Defines the storage contract for tax P&L field mappings, with the same add, get-all and
 * delete-all shape as the other two stock-market mapping contracts. Unlike the sales contracts, it
 * has no template-name lookup.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbDataLayer.Interface.StockMarket.Zerodha
{
    public interface IZerodhaTaxPnlFieldMappingDl
    {
        void AddZerodhaTaxPnlFieldMapping(List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings,
            string userName);

        List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings();

        void DeleteZerodhaTaxPnlFieldMappings();
    }
}
