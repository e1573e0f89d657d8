namespace BusinessEntity.QuickBooks
{
    /// <summary>
    /// One tax line of a voucher: the tax ledger, its rate and the amount posted to it.
    /// </summary>
    public class TaxEntity
    {
        public string TaxName { get; set; }

        public decimal TaxRate { get; set; }

        public decimal TaxAmount { get; set; }
    }
}
