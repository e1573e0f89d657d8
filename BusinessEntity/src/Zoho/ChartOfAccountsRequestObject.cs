namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating a chart-of-accounts entry. The property names are the request's
    /// field names.
    /// </summary>
    public class ChartOfAccountsRequestObject
    {
        public string account_name { get; set; }
        public string account_code { get; set; }
        public string account_type { get; set; }
        public string currency_id { get; set; }
        public string description { get; set; }
        public string parent_account_id { get; set; }
        public bool show_on_dashboard { get; set; }
        public bool can_show_in_ze { get; set; }
    }
}
