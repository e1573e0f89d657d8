/*
 * Reads inventory master data through BaseDL.GetCommand: stock items with their base unit and
 * parent, the names of stock groups and of units, and a lookup from each stock item's first alias
 * to its name. Each method builds its result row by row from the reader. On any failure it logs
 * the details and rethrows the original exception. The methods are independent, so none relies on
 * another having run first.
 */
using BusinessEntity;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using Utility;

namespace DataLayer
{
    public class InventoryDL : BaseDL, IInventoryDL
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Get all inventories in the particular company
        /// </summary>
        /// <returns>List of StockItem</returns>
        public List<StockItem> GetAllInventories()
        {
            try
            {
                List<StockItem> InventoryList = new List<StockItem>();
                string query = "SELECT $Name, $BaseUnits, $Parent FROM StockItem";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    StockItem Inventory = new StockItem();
                    Inventory.Name = result["$Name"].ToString();
                    // BaseUnits and Parent are copied as plain text, and a DBNull column becomes
                    // an empty string.
                    Inventory.BaseUnits = result["$BaseUnits"].ToString();
                    Inventory.Parent = result["$Parent"].ToString();
                    InventoryList.Add(Inventory);
                }
                return InventoryList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all inventories. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns bare names rather than entity objects; an empty result gives an empty list.
        /// </summary>
        public List<String> GetAllStockGroups()
        {
            try
            {
                List<String> stockGroupList = new List<string>();
                string query = "SELECT $Name FROM SOStockGroup";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    string stockGroup = result["$Name"].ToString();
                    stockGroupList.Add(stockGroup);
                }
                return stockGroupList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all stock groups. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<String> GetAllUnits()
        {
            try
            {
                List<String> unitList = new List<string>();
                string query = "SELECT $Name FROM UnitofMeasure";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    string unit = result["$Name"].ToString();
                    unitList.Add(unit);
                }
                return unitList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all units. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Keys are first aliases and values are stock item names, so lookups go from alias to
        /// name. Rows where either value is empty or whitespace are skipped, and keys compare
        /// case-sensitively under the default string comparer.
        /// </summary>
        public Dictionary<string, string> GetInventoryNameWithAliasName()
        {
            try
            {
                Dictionary<string, string> inventoryNameAndAliasMap = new Dictionary<string, string>();
                string query = "SELECT $Name, $_FirstAlias, $AliasName FROM TallyUser.StockItem";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    string inventoryName = result["$Name"].ToString();
                    string inventoryAliasName = result["$_FirstAlias"].ToString();

                    if (!string.IsNullOrWhiteSpace(inventoryName) && !string.IsNullOrWhiteSpace(inventoryAliasName))
                    {
                        _logger.Info("Alias Name: " + inventoryAliasName);
                        _logger.Info("Name: " + inventoryName);
                        // The indexer overwrites a repeated alias instead of throwing, so the last
                        // row wins: rows (Bolt, B1) then (Nut, B1) leave B1 mapped to Nut.
                        inventoryNameAndAliasMap[inventoryAliasName] = inventoryName;
                    }
                }
                // The count logged is the number of distinct aliases kept, which can be less than
                // the number of rows read.
                _logger.Info(string.Format("inventoryNameAndAliasMap Count: {0}", inventoryNameAndAliasMap.Count));
                return inventoryNameAndAliasMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting inventory name with alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
