/*
 * Describes the body of a request to create an invoice for a customer with inventory line items.
 * Several members are typed object, so any value, including null, can be sent for them.
 */
namespace BusinessEntity.Zoho
{
    public class CreateZohoSalesWithInventoryInvoiceRequestObject
    {
        public long customer_id { get; set; }
        public object contact_persons { get; set; }
        public string invoice_number { get; set; }
        public string place_of_supply { get; set; }
        public string gst_treatment { get; set; }
        /// <summary>
        /// A plain string, so the caller must format the date; nothing here checks it.
        /// </summary>
        public string date { get; set; }
        public int payment_terms { get; set; }
        public object payment_terms_label { get; set; }
        public object due_date { get; set; }
        /// <summary>
        /// The invoice-level discount is an int, unlike the decimal discount fields on each line
        /// item.
        /// </summary>
        public int discount { get; set; }
        public bool is_discount_before_tax { get; set; }
        public string discount_type { get; set; }
        public bool is_inclusive_tax { get; set; }
        /// <summary>
        /// An int exchange rate cannot carry a fractional rate.
        /// </summary>
        public int exchange_rate { get; set; }
        public Line_Items[] line_items { get; set; }
        public object payment_options { get; set; }
        public bool allow_partial_payments { get; set; }
        public object custom_body { get; set; }
        public object custom_subject { get; set; }
        public string notes { get; set; }
        public string terms { get; set; }
        public long shipping_charge { get; set; }

        public class Line_Items
        {
            public long item_id { get; set; }
            public int item_order { get; set; }
            public decimal bcy_rate { get; set; }
            public decimal rate { get; set; }
            /// <summary>
            /// Quantity is a decimal, so fractional quantities of a unit are allowed.
            /// </summary>
            public decimal quantity { get; set; }
            public string unit { get; set; }
            public decimal discount_amount { get; set; }
            public decimal discount { get; set; }
            /// <summary>
            /// The Zoho tax (or tax group) of the line; null on a line without tax.
            /// </summary>
            public string tax_id { get; set; }
            public long account_id { get; set; }
        }
    }
}
