using System;
using System.Reflection;
using BusinessEntity.QuickBooks;
using log4net;
using Intuit.Ipp.OAuth2PlatformClient;
using QuickBooksBusinessLayer.Interface;
using QuickBooksServiceLayer.Shared;
using Utility;

namespace QuickBooksBusinessLayer
{
    /// <summary>
    /// Defines the <see cref="QBAuthBl" />.
    /// </summary>
    /// 
    public class QBAuthBl : IQBAuthBl
    {
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        public QBAuthBl()
        {

        }

        /// <summary>
        /// Parses the Callback Url parameters.
        /// </summary>
        /// <param name="queryString">The Callback Url query parameters.</param>
        /// <param name="suppressErrors">The boolean value.</param>
        /// <returns></returns>
        public bool ParseQueryParameters(string queryString, bool suppressErrors = true)
        {
            try
            {
                // A fresh helper per call, so no parse state is kept on this class between
                // callbacks.
                QboHelper _qboHelper = new QboHelper();
                // With suppressErrors true the helper is asked not to raise on a bad callback; the
                // returned flag then carries the result.
                var isValidUrl=_qboHelper.ParseQueryParameters(queryString, suppressErrors);
                return isValidUrl;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while parsing query parameters. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the authorization URL.
        /// This function is used for authorization when you select Intuit service based scopes.
        /// </summary>
        /// <param name="scopes">The Intui service based scopes.</param>
        /// <returns></returns>
        public string GetAuthorizationURL(params OidcScopes[] scopes)
        {
            try
            {
                QboHelper _qboHelper = new QboHelper();
                string urlString=_qboHelper.GetAuthorizationURL(scopes);
                return urlString;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting authorization url. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Initlize the Qbo tokens.
        /// </summary>
        public void InitQboLocal()
        {
            try
            {
                // Initializes the shared QboLocal singleton, so every caller in the process shares
                // the same token state; call this before GetQboAuthTokens.
                QboLocal.Instance.Initialize();
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while initializing the quick books authentication. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the Qbo tokens.
        /// </summary>
        /// <returns><see cref="QboAuthTokens"/></returns>
        public QboAuthTokens GetQboAuthTokens()
        {
            try
            {
                // Returns the singleton's current tokens as they stand; nothing here refreshes
                // them, so they may be stale or not yet set if Initialize was not run.
                return QboLocal.Instance.Tokens;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting qbo auth tokens. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
