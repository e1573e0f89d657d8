namespace BusinessEntity.QuickBooks
{
    /// <summary>
    /// One account row of the QuickBooks trial balance report.
    /// </summary>
    public class TrialBalanceEntity
    {
        public string AccountId { get; set; }

        public string AccountName { get; set; }

        public decimal DebitAmount { get; set; }

        public decimal CreditAmount { get; set; }
    }
}
