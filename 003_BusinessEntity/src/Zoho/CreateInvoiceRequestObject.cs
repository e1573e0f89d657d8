namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating an invoice without item lines. Nothing fills it yet, so it is
    /// sent empty.
    /// </summary>
    public class CreateInvoiceRequestObject
    {
    }
}
