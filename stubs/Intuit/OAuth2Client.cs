// Stands in for the QuickBooks Online SDK's OAuth2 platform client: the sign-in address and the
// exchange of the returned code for tokens, both at the address in the appSettings key
// QuickBooksServerUrl (default http://127.0.0.1:9101/).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Intuit.Ipp.Core;
using Newtonsoft.Json;

namespace Intuit.Ipp.OAuth2PlatformClient
{
    public enum OidcScopes { Accounting, OpenId }

    public class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("error")]
        public string Error { get; set; }
        public bool IsError => Error != null;
    }

    public class OAuth2Client
    {
        public string ClientID { get; }
        public string ClientSecret { get; }
        public string RedirectURI { get; }
        public string ApplicationEnvironment { get; }

        public OAuth2Client(string clientID, string clientSecret, string redirectURI, string environment)
        {
            ClientID = clientID;
            ClientSecret = clientSecret;
            RedirectURI = redirectURI;
            ApplicationEnvironment = environment;
        }

        public string GetAuthorizationURL(List<OidcScopes> scopes)
        {
            string scope = string.Join(" ", scopes.Select(s => s == OidcScopes.Accounting ? "com.intuit.quickbooks.accounting" : "openid"));
            // The sign-in address comes from QuickBooksServer.Url and the environment given to the
            // constructor is never read, whereas the SDK takes its addresses from the sandbox or
            // production discovery document.
            return new Uri(new Uri(QuickBooksServer.Url), "connect/oauth2").AbsoluteUri
                + $"?client_id={Uri.EscapeDataString(ClientID)}&response_type=code&scope={Uri.EscapeDataString(scope)}"
                + $"&redirect_uri={Uri.EscapeDataString(RedirectURI)}&state={Guid.NewGuid():N}";
        }

        public async Task<TokenResponse> GetBearerTokenAsync(string code)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(QuickBooksServer.Url), "oauth2/v1/tokens/bearer"))
            {
                Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = RedirectURI })
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientID + ":" + ClientSecret)));
            using (var response = await QuickBooksServer.Http.SendAsync(request).ConfigureAwait(false))
            {
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A refused exchange answers 400 with an "error" field, which the response carries.
                if (!response.IsSuccessStatusCode && response.StatusCode != System.Net.HttpStatusCode.BadRequest) throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}");
                return JsonConvert.DeserializeObject<TokenResponse>(body);
            }
        }
    }
}
