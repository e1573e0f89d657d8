/*
 * Shapes for two list replies, whose property names follow the reply's snake_case keys: one holds
 * accounts with paging, the other holds taxes with their rates.
 */
namespace ZohoResponseEntity
{
    /// <summary>
    /// Reply listing the chart of accounts.
    /// </summary>
    public class ChartOfAccountsRootObject
    {
        public int code { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Holds the accounts of one page only; page_context.has_more_page shows whether another
        /// page follows.
        /// </summary>
        public Chartofaccount[] chartofaccounts { get; set; }
        public Page_Context page_context { get; set; }

        public class Chartofaccount
        {
            public string account_id { get; set; }
            public string account_name { get; set; }
            public string account_type { get; set; }
            /// <summary>
            /// The parent is given by its name as text, not by an account id.
            /// </summary>
            public string parent_account_name { get; set; }
        }
    }

    /// <summary>
    /// Reply listing the taxes set up for the organization.
    /// </summary>
    public class GetTaxAccountsResponse
    {
        public int code { get; set; }
        public string message { get; set; }
        public Tax[] taxes { get; set; }

        public class Tax
        {
            public string tax_id { get; set; }
            public string tax_name { get; set; }
            public string tax_type { get; set; }
            /// <summary>
            /// Decimal here, while tax_percentage in an item's tax preferences is double.
            /// </summary>
            public decimal tax_percentage { get; set; }
        }
    }
}
