/*
 * Drives the OAuth2 sign-in against the shared QboLocal.Instance state. GetAuthorizationURL
 * initializes the client and tokens if needed. ParseQueryParameters then takes the redirect query,
 * exchanges its code for tokens and stores them. ParseQueryParameters does no initializing itself,
 * so it depends on that earlier call.
 */
using System.Linq;

namespace QuickBooksServiceLayer.Shared
{
    public class QboHelper
    {
        public string GetAuthorizationURL(params Intuit.Ipp.OAuth2PlatformClient.OidcScopes[] scopes)
        {
            // Re-initializes when either the client or the token holder is missing.
            if (QboLocal.Instance.Client == null || QboLocal.Instance.Tokens == null) QboLocal.Instance.Initialize();

            return QboLocal.Instance.Client.GetAuthorizationURL(scopes.ToList());
        }

        public bool ParseQueryParameters(string queryString, bool suppressErrors = true)
        {
            // Under Mono, System.Web's query parser swaps the program's configuration for the web
            // one, losing its settings; the WebApi parser reads the query the same way.
            var nameValueCollection = new System.Net.Http.Formatting.FormDataCollection(queryString.TrimStart('?')).ReadAsNameValueCollection();

            if (nameValueCollection["code"] != null && nameValueCollection["realmId"] != null)
            {
                // Blocks on the asynchronous token exchange until it completes.
                var tResp = QboLocal.Instance.Client.GetBearerTokenAsync(nameValueCollection["code"]).Result;

                if (tResp.IsError) return suppressErrors ? false : throw new System.IO.InvalidDataException(string.Format(format: "The token exchange failed with the error '{0}'.", arg0: tResp.Error));

                QboLocal.Instance.Tokens.AccessToken = tResp.AccessToken;
                QboLocal.Instance.Tokens.RefreshToken = tResp.RefreshToken;
                // The realm id comes from the redirect query, not from the token response.
                QboLocal.Instance.Tokens.RealmId = nameValueCollection["realmId"];

                return true;
            }

            // For example, "?code=abc" without realmId ends here.
            return suppressErrors ? false : throw new System.IO.InvalidDataException(string.Format(format: "The 'code' or 'realmId' was not present in the query parameters '{0}'.", arg0: nameValueCollection));
        }
    }
}
