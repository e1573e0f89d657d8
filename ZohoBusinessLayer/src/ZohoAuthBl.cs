/*
 * Fetches OAuth credentials for the Zoho API. Each public method builds a new ZohoAuthService from
 * the configuration it is given, asks it for a raw response string and turns that JSON into a
 * typed root object with Newtonsoft.Json. No state is kept between calls besides the class logger.
 * Any failure, in the service call or in deserialization, is logged with its full detail and
 * rethrown unchanged.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using Newtonsoft.Json;
using log4net;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer.Auth;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho authentication business layer.
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoAuthBl" />
    public class ZohoAuthBl : IZohoAuthBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the zoho authorization code.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>AuthCodeRootObject Object</returns>
        public AuthCodeRootObject GetZohoAuthorizationCode(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // The service is built per call, so the request uses the configuration passed to
                // this call.
                string responseString = new ZohoAuthService(zohoConfiguration).GetZohoAuthorizationCode();
                return JsonConvert.DeserializeObject<AuthCodeRootObject>(responseString);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting zoho authorization code. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                // A bare throw keeps the original exception and stack trace; the catch only adds
                // the log entry.
                throw;
            }
        }

        /// <summary>
        /// Gets the access token from refresh token.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>AccessTokenRootObject Object</returns>
        public AccessTokenRootObject GetAccessTokenFromRefreshToken(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                var responseString = new ZohoAuthService(zohoConfiguration).GetZohoAccessTokenFromRefreshToken();
                // The raw string from the service is deserialized here; no fields are checked
                // before returning.
                return JsonConvert.DeserializeObject<AccessTokenRootObject>(responseString);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting access token from refresh token. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
