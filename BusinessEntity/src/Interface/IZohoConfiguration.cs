/*
 * Declares an organization id, a client id and secret, an authorization code, and access and
 * refresh tokens, all as strings.
 */
namespace BusinessEntity.Interface
{
    public interface IZohoConfiguration
    {
        string OrganizationId { get; set; }
        string ClientId { get; set; }
        string ClientSecret { get; set; }
        string Code { get; set; }
        string AccessToken { get; set; }
        string RefreshToken { get; set; }
    }
}
