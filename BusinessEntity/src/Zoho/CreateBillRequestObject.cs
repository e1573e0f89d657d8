namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating a bill: one line an account with its amount, or an item with its
    /// quantity and rate. The property names are the request's field names.
    /// </summary>
    public class CreateBillRequestObject
    {
        public long vendor_id { get; set; }
        public string bill_number { get; set; }
        public string date { get; set; }
        public Line_Items[] line_items { get; set; }

        public class Line_Items
        {
            /// <summary>
            /// The item's name; null on a line without item.
            /// </summary>
            public string name { get; set; }
            public long account_id { get; set; }
            public decimal rate { get; set; }
            public decimal quantity { get; set; }
            /// <summary>
            /// The Zoho tax (or tax group) of the line; null on a line without tax.
            /// </summary>
            public string tax_id { get; set; }
        }
    }
}
