/*
 * Builds two OAuth token-endpoint URLs from the shared configuration and posts each with an empty
 * body, returning the raw response text. One sends the configured grant code with
 * grant_type=authorization_code. The other sends the configured refresh token with
 * grant_type=refresh_token. Both carry the client id and secret in the query string. Failures are
 * logged here and rethrown to the caller.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using log4net;
using Utility;

namespace ZohoServiceLayer.Auth
{
    public class ZohoAuthService : ZohoBaseService
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoAuthService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        /// <summary>
        /// Read on every access, so changes to the configuration's values apply to the next
        /// request.
        /// </summary>
        protected string ZohoGetAuthorizationCode => ZohoAccountsUrl + "?grant_type=authorization_code&client_id=" + ZohoConfiguration.ClientId + "&client_secret=" + ZohoConfiguration.ClientSecret + "&code=" + ZohoConfiguration.Code;

        protected string ZohoGetAccessTokenFromRefreshToken => ZohoAccountsUrl + "?refresh_token=" + ZohoConfiguration.RefreshToken + "&client_id=" + ZohoConfiguration.ClientId + "&client_secret=" + ZohoConfiguration.ClientSecret + "&grant_type=refresh_token";

        public string GetZohoAuthorizationCode()
        {
            try
            {
                // Uses the body-less POST overload, which adds no Authorization header.
                return SendPostRequest(ZohoGetAuthorizationCode);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho authorization code. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public string GetZohoAccessTokenFromRefreshToken()
        {
            try
            {
                return SendPostRequest(ZohoGetAccessTokenFromRefreshToken);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Access Token from Refresh Token. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
