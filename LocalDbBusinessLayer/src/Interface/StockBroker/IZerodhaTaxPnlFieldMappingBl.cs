/*
 * Declares a contract to add broker tax P&L field mappings as a list with a user name, read the
 * list back, and delete them without any selector.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbBusinessLayer.Interface.StockBroker
{
    public interface IZerodhaTaxPnlFieldMappingBl
    {
        void AddZerodhaTaxPnlFieldMapping(List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings, string userName);
        List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings();
        void DeleteZerodhaTaxPnlFieldMappings();
    }
}
