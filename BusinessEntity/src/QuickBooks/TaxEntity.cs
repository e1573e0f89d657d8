namespace BusinessEntity.QuickBooks
{
    /// <summary>
    /// One tax line of a voucher: the tax ledger, its rate and the amount posted to it. Id is the
    /// QuickBooks tax rate id when the line comes from QuickBooks.
    /// </summary>
    public class TaxEntity
    {
        public TaxEntity() { }

        /// <summary>
        /// Copies id, name and rate so the amount can be set without changing the shared entry.
        /// </summary>
        public TaxEntity(TaxEntity taxEntity)
        {
            Id = taxEntity.Id;
            TaxName = taxEntity.TaxName;
            TaxRate = taxEntity.TaxRate;
            TaxAmount = taxEntity.TaxAmount;
        }

        public string Id { get; set; }

        public string TaxName { get; set; }

        public decimal TaxRate { get; set; }

        public decimal TaxAmount { get; set; }
    }
}
