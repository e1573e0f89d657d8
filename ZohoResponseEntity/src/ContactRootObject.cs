/*
 * Shape of a contact list reply, where each contact carries its GST details and its outstanding
 * amounts, and the list is paged.
 */
namespace ZohoResponseEntity
{
    /// <summary>
    /// Reply listing the contacts (customers and vendors) with their outstanding amounts.
    /// </summary>
    public class ContactRootObject
    {
        public int code { get; set; }
        public string message { get; set; }
        public Contact[] contacts { get; set; }
        /// <summary>
        /// Holds paging for this page of contacts; has_more_page shows whether another page
        /// follows.
        /// </summary>
        public Page_Context page_context { get; set; }

        public class Contact
        {
            public string contact_id { get; set; }
            public string contact_name { get; set; }
            public string contact_type { get; set; }
            public string gst_no { get; set; }
            public string gst_treatment { get; set; }
            public string place_of_contact { get; set; }
            /// <summary>
            /// Both outstanding amounts are double, unlike the decimal tax rate of a tax reply, so
            /// totals built from them can carry binary rounding.
            /// </summary>
            public double outstanding_receivable_amount { get; set; }
            public double outstanding_payable_amount { get; set; }
        }
    }
}
