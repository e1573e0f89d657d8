/*
 * Holds the result of creating an account: a numeric code and a message plus one nested
 * chart-of-account record, all as public settable properties with no logic. The nested types are
 * declared inside the class, so outside code names them as
 * CreateLedgerResponseObject.Chart_Of_Account.
 */
using System;

namespace ZohoResponseEntity
{
    public class CreateLedgerResponseObject
    {
        public int code { get; set; }
        public string message { get; set; }
        public Chart_Of_Account chart_of_account { get; set; }

        public class Chart_Of_Account
        {
            public string account_id { get; set; }
            public string account_name { get; set; }
            public string account_code { get; set; }
            public bool is_active { get; set; }
            public string account_type { get; set; }
            public string account_type_formatted { get; set; }
            public string currency_id { get; set; }
            public string currency_code { get; set; }
            public string description { get; set; }
            public bool can_show_in_ze { get; set; }
            /// <summary>
            /// Elements are typed object, so whoever reads an entry must cast or inspect it.
            /// </summary>
            public object[] custom_fields { get; set; }
            public Custom_Field_Hash custom_field_hash { get; set; }
            public string parent_account_id { get; set; }
            public object[] documents { get; set; }
            /// <summary>
            /// Non-nullable DateTime, so it stays DateTime.MinValue if never assigned.
            /// </summary>
            public DateTime created_time { get; set; }
            public DateTime last_modified_time { get; set; }
            public bool is_standalone_account { get; set; }
            public object[] opening_balances { get; set; }
        }

        public class Custom_Field_Hash
        {
        }
    }
}
