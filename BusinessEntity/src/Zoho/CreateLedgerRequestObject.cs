namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating a ledger, passed through as given. No caller sets a field on it.
    /// </summary>
    public class CreateLedgerRequestObject
    {
    }
}
