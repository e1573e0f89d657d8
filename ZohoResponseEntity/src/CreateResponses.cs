namespace ZohoResponseEntity
{
    /// <summary>
    /// Reply after a contact is created; code 0 means success, message holds the service's text.
    /// </summary>
    public class CreateContactResponse
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Reply after an item is created; success reads "The item has been added.".
    /// </summary>
    public class CreateInventoryResponse
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Reply after an invoice is created; success reads "The invoice has been created.".
    /// </summary>
    public class CreateInvoiceResponse
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    /// <summary>
    /// Reply after a bill is created; success reads "The bill has been created.".
    /// </summary>
    public class CreateBillResponse
    {
        public int code { get; set; }
        public string message { get; set; }
    }
}
