/*
 * Describes the body of a request to create a contact with a billing address and contact persons.
 * Member names are lower case with underscores, and a serializer that keeps names as written will
 * emit them unchanged.
 */
namespace BusinessEntity.Zoho
{
    public class CreateNewContactRequestObject
    {
        public string contact_name { get; set; }
        public string company_name { get; set; }
        public Billing_Address billing_address { get; set; }
        public Contact_Persons[] contact_persons { get; set; }
        public string gst_no { get; set; }
        public string gst_treatment { get; set; }
        public decimal opening_balance_amount { get; set; }
        public bool is_taxable { get; set; }

        public class Billing_Address
        {
            /// <summary>
            /// Held as an int, so a code with leading zeros loses them.
            /// </summary>
            public int zip { get; set; }
            public string country { get; set; }
            public string address { get; set; }
            public string city { get; set; }
            /// <summary>
            /// A long cannot keep a leading plus sign or leading zeros.
            /// </summary>
            public long mobile { get; set; }
            public string state { get; set; }
        }

        public class Contact_Persons
        {
            public string first_name { get; set; }
            public string last_name { get; set; }
            public string salutation { get; set; }
            public long mobile { get; set; }
            public string email { get; set; }
        }

    }
}
