/*
 * Declares a contract to add broker contract-note field mappings as a list under a user name, read
 * them back as a list, and delete them without any filter.
 */
using System.Collections.Generic;
using BusinessEntity.StockMarket.Zerodha;

namespace LocalDbBusinessLayer.Interface.StockBroker
{
    public interface IZerodhaContractNotesFieldMappingBl
    {
        void AddZerodhaContractNotesFieldMapping(List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName);
        List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings();
        void DeleteZerodhaContractNotesFieldMappings();
    }
}
