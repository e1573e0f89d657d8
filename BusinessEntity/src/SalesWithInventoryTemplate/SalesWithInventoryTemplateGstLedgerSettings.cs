using System;

namespace BusinessEntity.SalesWithInventoryTemplate
{
    /// <summary>
    /// SGST, CGST and IGST ledger names for one sales-with-inventory template tax rate.
    /// </summary>
    public class SalesWithInventoryTemplateGstLedgerSettings
    {
        public string TaxRate { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
