/*
 * Lists and creates items of the configured organization at one items URL, using the base GET for
 * the list and the JSON POST for creation. Both return the raw response text, and failures are
 * logged and rethrown.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using Utility;

namespace ZohoServiceLayer.Item
{
    public class ZohoInventoryService : ZohoBaseService
    {

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoInventoryService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        protected string ZohoItemsUrl => ZohoBooksUrl + "items?organization_id=" + ZohoConfiguration.OrganizationId;

        public string GetZohoInventories()
        {
            try
            {
                return SendGetRequest(ZohoItemsUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Currencies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The base method serializes and logs the request. A non-success HTTP status throws a
        /// WebException instead of returning text.
        /// </summary>
        public string CreateZohoInventories(CreateInventoryRequestObject createInventoryRequestObject)
        {
            try
            {
                return SendPostRequest(ZohoItemsUrl, createInventoryRequestObject);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating zoho inventories. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
