/*
 * Contract for the QuickBooks OAuth flow: local setup, building an authorization URL for given
 * scopes, parsing the callback query string, returning tokens.
 */
using BusinessEntity.QuickBooks;
using Intuit.Ipp.OAuth2PlatformClient;

namespace QuickBooksBusinessLayer.Interface
{
  public interface IQBAuthBl
  {
    void InitQboLocal();
    string GetAuthorizationURL(params OidcScopes[] scopes);
    bool ParseQueryParameters(string queryString, bool suppressErrors = true);
    QboAuthTokens GetQboAuthTokens();
  }
}
