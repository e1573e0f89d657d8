/*
 * Holds a response code, a message, a currency array and paging context, with no logic.
 */
using ZohoResponseEntity;

namespace ZohoResponseEntity
{
    public class CurrencyRootObject
    {
        public int code { get; set; }
        public string message { get; set; }
        public Currency[] currencies { get; set; }
        public Page_Context page_context { get; set; }
    }
}
