using BusinessEntity;
using System.Collections.Generic;

namespace BusinessLayer
{
    /// <summary>
    /// Inventory lookups from the accounting software: stock items, stock groups, units and item
    /// aliases.
    /// </summary>
    public interface IInventoryBL
    {
        /// <summary>
        /// This method will return list of all the inventory items.
        /// </summary>
        /// <returns></returns>
        List<StockItem> GetAllInventories();

        /// <summary>
        /// this method will return list of all the stock group. 
        /// </summary>
        /// <returns></returns>
        List<string> GetAllStockGroups();

        /// <summary>
        /// this method will return list of all the units for inventory.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllUnits();

        /// <summary>
        ///  this method will return inventories name with alias names.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetInventoryNameWithAliasName();
    }
}
