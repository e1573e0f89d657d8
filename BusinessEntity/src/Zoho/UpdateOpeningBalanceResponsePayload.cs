/*
 * Describes the body of a request that updates an opening balance: a date, the opening balance id,
 * and an array of account entries, each with its account, debit_or_credit side, currency and
 * amounts.
 */
namespace BusinessEntity.Zoho
{
    public class UpdateOpeningBalanceRequestRootObject
    {
        public string date { get; set; }
        public UpdateOpeningBalanceRequestAccount[] accounts { get; set; }
        public string opening_balance_id { get; set; }
    }

    public class UpdateOpeningBalanceRequestAccount
    {
        public string acount_split_id { get; set; }
        /// <summary>
        /// Ids are strings here.
        /// </summary>
        public string account_id { get; set; }
        public string account_name { get; set; }
        public string debit_or_credit { get; set; }
        public int exchange_rate { get; set; }
        public string currency_id { get; set; }
        public string currency_code { get; set; }
        public decimal bcy_amount { get; set; }
        public decimal amount { get; set; }
    }

    class UpdateOpeningBalanceRequestObject
    {
    }
}
