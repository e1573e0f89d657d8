/*
 * Shape of an item list reply; the items are paged, and each item can hold several tax preferences
 * with their rates.
 */
namespace ZohoResponseEntity
{
    /// <summary>
    /// Reply listing the items; each item may carry its tax preferences.
    /// </summary>
    public class GetInventoryResponse
    {
        public int code { get; set; }
        public string message { get; set; }
        public Item[] items { get; set; }
        /// <summary>
        /// Holds paging for this page of items; has_more_page shows whether another page follows.
        /// </summary>
        public Page_Context page_context { get; set; }

        public class Item
        {
            public string item_id { get; set; }
            public string account_id { get; set; }
            public string name { get; set; }
            public string unit { get; set; }
            /// <summary>
            /// An array, so one item can carry more than one tax preference.
            /// </summary>
            public Item_Tax_Preferences[] item_tax_preferences { get; set; }
        }

        public class Item_Tax_Preferences
        {
            public string tax_id { get; set; }
            public string tax_specification { get; set; }
            /// <summary>
            /// Double here, while tax_percentage in GetTaxAccountsResponse.Tax is decimal.
            /// </summary>
            public double tax_percentage { get; set; }
        }
    }
}
