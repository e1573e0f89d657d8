/*
 * Holds the result of updating an opening balance: a code and a message wrapping one balance
 * record, which carries per-account split lines, comments and a total. Every type is declared at
 * namespace level, and none of them computes anything, so total is not derived from the account
 * amounts here.
 */
namespace ZohoResponseEntity
{
    public class UpdateOpeningBalanceResponseRootobject
    {
        public int code { get; set; }
        public string message { get; set; }
        public Opening_Balance opening_balance { get; set; }
    }

    public class Opening_Balance
    {
        public string opening_balance_id { get; set; }
        public string date { get; set; }
        public int price_precision { get; set; }
        public UpdateOpeningBalanceAccount[] accounts { get; set; }
        public Comment[] comments { get; set; }
        public float total { get; set; }
    }

    public class UpdateOpeningBalanceAccount
    {
        public string account_split_id { get; set; }
        public string account_id { get; set; }
        public string product_id { get; set; }
        public string product_name { get; set; }
        public string account_name { get; set; }
        /// <summary>
        /// Held as free text, and no check limits it to a debit or credit value.
        /// </summary>
        public string debit_or_credit { get; set; }
        public float exchange_rate { get; set; }
        public string currency_id { get; set; }
        public string currency_code { get; set; }
        /// <summary>
        /// bcy_amount and amount are stored independently, and nothing here applies exchange_rate
        /// to derive one from the other.
        /// </summary>
        public float bcy_amount { get; set; }
        public float amount { get; set; }
    }

    public class Comment
    {
        public string comment_id { get; set; }
        public string opening_balance_id { get; set; }
        public string comment_type { get; set; }
        public string commented_by_id { get; set; }
        public string commented_by { get; set; }
        public string description { get; set; }
        public string date { get; set; }
        public string operation_type { get; set; }
    }

}
