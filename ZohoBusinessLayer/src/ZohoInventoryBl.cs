/*
 * Reads and creates Zoho items. GetZohoInventories fetches the item list through
 * ZohoInventoryService and maps each item onto a StockItem, taking the item's tax rate from its
 * first tax preference. CreateZohoInventory sends a create request and returns the deserialized
 * response. Each call builds its own service from the configuration it is given, and failures are
 * logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using Newtonsoft.Json;
using log4net;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer.Item;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho inventory business layer
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoInventoryBl" />
    public class ZohoInventoryBl : IZohoInventoryBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the zoho inventories.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of stock Item objects</returns>
        public List<StockItem> GetZohoInventories(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                string responseString = new ZohoInventoryService(zohoConfiguration).GetZohoInventories();
                GetInventoryResponse getInventoryResponse =
                    JsonConvert.DeserializeObject<GetInventoryResponse>(responseString);
                List < StockItem > stockItems = new List<StockItem>();
                // The items array is not null-checked here, so an absent list throws, and the
                // exception is logged and rethrown by the catch.
                foreach (GetInventoryResponse.Item item in getInventoryResponse.items)
                {
                    // TaxRate uses only the first tax preference. A missing preference list, an
                    // empty list or a null percentage each give 0. Parent is always set to an
                    // empty string.
                    StockItem stockItem = new StockItem()
                    {
                        Id = item.item_id,
                        AccountId = item.account_id,
                        Name = item.name,
                        BaseUnits = item.unit,
                        TaxRate = (decimal)(item.item_tax_preferences?.FirstOrDefault()?.tax_percentage ?? 0),
                        Parent = string.Empty
                };
                    stockItems.Add(stockItem);
                }
                // An empty items array gives an empty list.
                return stockItems;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting currencies. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates the zoho inventory.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="createInventoryRequestObject">The create inventory request object.</param>
        /// <returns>CreateInventoryResponse object</returns>
        public CreateInventoryResponse CreateZohoInventory(IZohoConfiguration zohoConfiguration, CreateInventoryRequestObject createInventoryRequestObject)
        {
            try
            {
                // The service returns the raw response string, which is deserialized on the next
                // line.
                string responseString = new ZohoInventoryService(zohoConfiguration).CreateZohoInventories(createInventoryRequestObject);
                return JsonConvert.DeserializeObject<CreateInventoryResponse>(responseString);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while create zoho inventory. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
