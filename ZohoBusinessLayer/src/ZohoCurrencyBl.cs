/*
 * Lists Zoho currencies by deserializing the currency service response into a root object and
 * returning its currencies array as a list; failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessEntity.Interface;
using Newtonsoft.Json;
using log4net;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer.Currency;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho Currency Bl
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoCurrencyBl" />
    public class ZohoCurrencyBl : IZohoCurrencyBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets all zoho currencies.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Currency objects</returns>
        public List<Currency> GetZohoCurrencies(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Each call makes a new request with the given configuration; results are not
                // cached.
                string responseString = new ZohoCurrencyService(zohoConfiguration).GetZohoCurrencies();
                var currencyRootObject = JsonConvert.DeserializeObject<CurrencyRootObject>(responseString);
                // There is no null check, so a null root or a missing currencies array throws here
                // and is logged and rethrown below.
                return currencyRootObject.currencies.ToList();
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting currencies. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
