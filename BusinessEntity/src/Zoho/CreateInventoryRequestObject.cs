namespace BusinessEntity.Zoho
{
    /// <summary>
    /// Request body for creating an item. The property names are the request's field names.
    /// </summary>
    public class CreateInventoryRequestObject
    {
        public string name { get; set; }
        public string description { get; set; }
        public string unit { get; set; }
        public string product_type { get; set; }
        public string hsn_or_sac { get; set; }
        public bool is_taxable { get; set; }
        /// <summary>
        /// One entry per tax specification (inter- and intra-state).
        /// </summary>
        public Item_Tax_Preferences[] item_tax_preferences { get; set; }

        public class Item_Tax_Preferences
        {
            public string tax_specification { get; set; }
            public string tax_id { get; set; }
        }
    }
}
