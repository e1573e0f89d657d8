using BusinessEntity;
using DataLayer;
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace BusinessLayer
{
    /// <summary>
    /// Reads stock items, stock groups, units and aliases, with a new InventoryDL on each call.
    /// </summary>
    public class InventoryBL : IInventoryBL
    {
        #region Global Declaration

        //create an instance of ILog to log exceptions
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declaration

        /// <summary>
        /// This will get all the inventory items.
        /// </summary>
        /// <returns></returns>
        public List<StockItem> GetAllInventories()
        {
            try
            {
                // A new data layer object per call means results always come fresh from the
                // accounting software, with no caching.
                IInventoryDL inventoryDL = new InventoryDL();

                return inventoryDL.GetAllInventories();
            }
            catch (Exception exc)
            {
                // Rethrows without logging, so failures of the item, group and unit reads leave no
                // log entry.
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the stock groups
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllStockGroups()
        {
            try
            {
                IInventoryDL inventoryDL = new InventoryDL();

                return inventoryDL.GetAllStockGroups();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the units
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllUnits()
        {
            try
            {
                IInventoryDL inventoryDL = new InventoryDL();

                return inventoryDL.GetAllUnits();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return inventory name with alias name.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetInventoryNameWithAliasName()
        {
            // Only this method logs its failures before rethrowing.
            try
            {
                IInventoryDL inventoryDL = new InventoryDL();

                // Maps each stock item name to its alias name, as the data layer returns it.
                return inventoryDL.GetInventoryNameWithAliasName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting inventory name with alias. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
