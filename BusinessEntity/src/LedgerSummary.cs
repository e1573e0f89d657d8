namespace BusinessEntity
{
    /// <summary>
    /// A voucher summary of a ledger. Nothing fills it yet: the company voucher list is not read.
    /// </summary>
    public class LedgerSummary
    {
    }
}
