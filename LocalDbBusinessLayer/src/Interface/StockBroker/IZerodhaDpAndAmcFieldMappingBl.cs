/*
 * Declares a contract to add broker DP and AMC field mappings as a list under a user name, read
 * them back as a list, and clear them without arguments.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbBusinessLayer.Interface.StockBroker
{
    public interface IZerodhaDpAndAmcFieldMappingBl
    {
        void AddZerodhaDpAndAmcFieldMapping(List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings, string userName);
        List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings();
        void DeleteZerodhaDpAndAmcFieldMappings();
    }
}
