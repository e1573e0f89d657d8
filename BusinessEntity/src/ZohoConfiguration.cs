using BusinessEntity.Interface;

namespace BusinessEntity
{
    /// <summary>
    /// Zoho connection values as entered by the user; all start null.
    /// </summary>
    public class ZohoConfiguration : IZohoConfiguration
    {
        public string OrganizationId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Code { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
