using BusinessEntity.Interface;

namespace BusinessEntity
{
    /// <summary>
    /// QuickBooks Online connection values as entered by the user; all start null.
    /// </summary>
    public class QuickBooksConfiguration : IQuickBooksConfiguration
    {
        public string RealmId { get; set; }
        public string AccessToken { get; set; }
        public string MinorVersion { get; set; }
        public string QuickBooksUrl { get; set; }
    }
}
