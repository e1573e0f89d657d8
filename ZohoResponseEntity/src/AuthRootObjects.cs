namespace ZohoResponseEntity
{
    /// <summary>
    /// Reply of the token endpoint when an authorization code is exchanged.
    /// </summary>
    public class AuthCodeRootObject
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
    }

    /// <summary>
    /// Reply of the token endpoint when a refresh token is exchanged for a new access token.
    /// </summary>
    public class AccessTokenRootObject
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
    }
}
