/*
 * Defines the storage contract for stock-market contract-note field mappings. A list is saved with
 * a user name, read back in full, or deleted as a whole.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbDataLayer.Interface.StockMarket.Zerodha
{
    public interface IZerodhaContractNotesFieldMappingDl
    {
        void AddZerodhaContractNotesFieldMapping(
            List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName);

        List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings();

        void DeleteZerodhaContractNotesFieldMappings();
    }
}
