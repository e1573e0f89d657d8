namespace BusinessEntity
{
    /// <summary>
    /// Search criteria for a company's vouchers. No criteria are read yet.
    /// </summary>
    public class LedgerVouchersSearchCriteria
    {
    }
}
