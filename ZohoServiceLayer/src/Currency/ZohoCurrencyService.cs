/*
 * Fetches the configured organization's currency settings with an authorized GET and returns the
 * raw JSON text. Any failure is logged under this class's logger and rethrown unchanged.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using log4net;
using Utility;

namespace ZohoServiceLayer.Currency
{
    public class ZohoCurrencyService : ZohoBaseService
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoCurrencyService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }
        
        protected string ZohoGetCurrenciesUrl => ZohoBooksUrl + "settings/currencies?organization_id=" + ZohoConfiguration.OrganizationId;
        
        public string GetZohoCurrencies()
        {
            try
            {
                // A non-success HTTP status surfaces here as a WebException from the base GET.
                return SendGetRequest(ZohoGetCurrenciesUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Currencies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

    }
}
