/*
 * Contract for reading stock items, stock group names, item-to-alias pairs and unit names.
 */
using System.Collections.Generic;
using BusinessEntity;

namespace DataLayer
{
    public interface IInventoryDL
    {
        List<StockItem> GetAllInventories();

        List<string> GetAllStockGroups();

        Dictionary<string, string> GetInventoryNameWithAliasName();

        List<string> GetAllUnits();
    }
}
