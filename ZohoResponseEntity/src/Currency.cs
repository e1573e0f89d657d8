namespace ZohoResponseEntity
{
    /// <summary>
    /// One currency of the organization, as listed in a currency reply.
    /// </summary>
    public class Currency
    {
        public string currency_id { get; set; }
        public string currency_code { get; set; }
    }

    /// <summary>
    /// Paging of a list reply.
    /// </summary>
    public class Page_Context
    {
        public int page { get; set; }
        public int per_page { get; set; }
        public bool has_more_page { get; set; }
    }
}
