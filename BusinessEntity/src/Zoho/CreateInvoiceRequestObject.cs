namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating an invoice without item lines: one line an account with its
    /// amount. The property names are the request's field names.
    /// </summary>
    public class CreateInvoiceRequestObject
    {
        public long customer_id { get; set; }
        public string invoice_number { get; set; }
        public string place_of_supply { get; set; }
        public string date { get; set; }
        public Line_Items[] line_items { get; set; }
        public string notes { get; set; }

        public class Line_Items
        {
            public long account_id { get; set; }
            public decimal rate { get; set; }
            public decimal quantity { get; set; }
            /// <summary>
            /// Null on an invoice without tax.
            /// </summary>
            public string tax_id { get; set; }
        }
    }
}
