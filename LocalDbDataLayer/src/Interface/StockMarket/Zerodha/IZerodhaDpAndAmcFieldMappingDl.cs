/*
 * Defines the storage contract for DP and AMC field mappings. A caller adds a list under a user
 * name, gets all mappings, or deletes them all.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbDataLayer.Interface.StockMarket.Zerodha
{
    public interface IZerodhaDpAndAmcFieldMappingDl
    {
        void AddZerodhaDpAndAmcFieldMapping(List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings,
            string userName);

        List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings();

        void DeleteZerodhaDpAndAmcFieldMappings();
    }
}
