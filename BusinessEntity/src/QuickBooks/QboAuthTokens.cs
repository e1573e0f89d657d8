/*
 * Bundles access and refresh tokens, realm id, client credentials, redirect URL and environment
 * name as plain strings.
 */
namespace BusinessEntity.QuickBooks
{
    public class QboAuthTokens
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string RealmId { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string RedirectUrl { get; set; }

        public string Environment { get; set; }
    }
}
