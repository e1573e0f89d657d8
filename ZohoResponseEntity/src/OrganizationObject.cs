/*
 * Holds the result of listing organizations: a code, a message and an array of organization
 * records, each a flat set of settable properties with nested custom-field entries. No member has
 * logic or validation, so int and bool fields fall back to 0 or false when never set, and
 * reference fields stay null. Both record types are nested inside OrganizationObject and are named
 * through it from outside.
 */
namespace ZohoResponseEntity
{
    public class OrganizationObject
    {
        public int code { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Stays null unless assigned, so readers need a null check before iterating.
        /// </summary>
        public Organization[] organizations { get; set; }

        public class Organization
        {
            /// <summary>
            /// isOrgNotSupported is camelCase while nearly all other properties use underscores, so
            /// any name-based mapping has to match each spelling exactly.
            /// </summary>
            public bool isOrgNotSupported { get; set; }
            public string organization_id { get; set; }
            public string name { get; set; }
            public string contact_name { get; set; }
            public string email { get; set; }
            public int source { get; set; }
            public string country { get; set; }
            public string country_code { get; set; }
            public bool org_settings { get; set; }
            public bool is_ziedition { get; set; }
            public int custom_field_type { get; set; }
            public Custom_Fields[] custom_fields { get; set; }
            public bool is_sku_enabled { get; set; }
            public string phone { get; set; }
            public string org_type { get; set; }
            public string state_code { get; set; }
            public string state { get; set; }
            public string zoho_one_org { get; set; }
            public int zi_zb_edition { get; set; }
            public int org_created_app_source { get; set; }
            public int zi_zb_client { get; set; }
            public string partners_domain { get; set; }
            public string version { get; set; }
            public string version_formatted { get; set; }
            /// <summary>
            /// Typed string rather than bool, unlike every is_ property here, so a reader compares
            /// text instead of testing a flag.
            /// </summary>
            public string is_search360_enabled { get; set; }
            public bool is_sales_inclusive_tax_enabled { get; set; }
            public string sales_tax_type { get; set; }
            public bool tax_group_enabled { get; set; }
            public string language_code { get; set; }
            public int fiscal_year_start_month { get; set; }
            public string time_zone { get; set; }
            public string field_separator { get; set; }
            public string time_zone_formatted { get; set; }
            public bool can_change_timezone { get; set; }
            public string digital_signature_mode { get; set; }
            public bool is_dsign_required { get; set; }
            public bool can_sign_invoice { get; set; }
            public bool is_user_dsign_mandatory { get; set; }
            public string currency_id { get; set; }
            public string currency_code { get; set; }
            public string currency_symbol { get; set; }
            public string currency_format { get; set; }
            public int price_precision { get; set; }
            public string[] org_joined_app_list { get; set; }
            public bool is_designated_zone { get; set; }
            public bool is_registered_for_composite_scheme { get; set; }
            public bool is_sales_reverse_charge_enabled { get; set; }
            public bool is_export_with_payment_enabled { get; set; }
            /// <summary>
            /// is_registered_for_tax and is_tax_registered are separate properties, and nothing
            /// here links them, so each holds only what was assigned to it.
            /// </summary>
            public bool is_registered_for_tax { get; set; }
            public bool is_tax_registered { get; set; }
            public bool is_international_trade_enabled { get; set; }
            public bool is_gst_india_version { get; set; }
            public bool is_registered_for_gst { get; set; }
            /// <summary>
            /// isOrgActive and is_org_active below are two independent properties, so setting one
            /// leaves the other unchanged.
            /// </summary>
            public bool isOrgActive { get; set; }
            public int plan_type { get; set; }
            public string plan_name { get; set; }
            public string plan_period { get; set; }
            /// <summary>
            /// Dates are kept as raw strings, so any parsing into DateTime is left to the reader.
            /// </summary>
            public string account_created_date { get; set; }
            public string account_created_date_formatted { get; set; }
            public bool is_org_active { get; set; }
            public bool is_quick_setup_completed { get; set; }
            public bool is_trial_period_extended { get; set; }
            public bool is_trial_expired { get; set; }
            public bool is_invoice_pmt_tds_allowed { get; set; }
            public bool is_hsn_or_sac_enabled { get; set; }
            public string mode { get; set; }
            public bool can_show_document_tab { get; set; }
            public bool is_scan_preference_enabled { get; set; }
            public bool is_user_accountant { get; set; }
            public string org_action { get; set; }
            /// <summary>
            /// AppList is PascalCase, unlike org_joined_app_list and the rest, so name-based
            /// mapping must match it as written.
            /// </summary>
            public string[] AppList { get; set; }
            public bool is_zpayroll_grid { get; set; }
            public bool is_default_org { get; set; }
        }

        /// <summary>
        /// Each entry pairs an integer index with a label and a string value, and the class does
        /// not enforce unique or ordered indexes.
        /// </summary>
        public class Custom_Fields
        {
            public int index { get; set; }
            public string label { get; set; }
            public string value { get; set; }
        }
    }
}
