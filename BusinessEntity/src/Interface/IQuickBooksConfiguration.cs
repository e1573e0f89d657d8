namespace BusinessEntity.Interface
{
    /// <summary>
    /// QuickBooks Online connection values: the company (realm), its access token, the API minor
    /// version and the base address.
    /// </summary>
    public interface IQuickBooksConfiguration
    {
        string RealmId { get; set; }
        string AccessToken { get; set; }
        string MinorVersion { get; set; }
        string QuickBooksUrl { get; set; }
    }
}
