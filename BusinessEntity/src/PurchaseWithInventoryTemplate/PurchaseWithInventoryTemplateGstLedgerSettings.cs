using System;

namespace BusinessEntity.PurchaseWithInventoryTemplate
{
    /// <summary>
    /// SGST, CGST and IGST ledger names for one purchase-with-inventory template tax rate.
    /// </summary>
    public class PurchaseWithInventoryTemplateGstLedgerSettings
    {
        public string TaxRate { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
