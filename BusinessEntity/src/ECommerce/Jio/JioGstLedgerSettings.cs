using System;

namespace BusinessEntity.ECommerce.Jio
{
    /// <summary>
    /// SGST, CGST and IGST ledger names for one Jio sales tax rate.
    /// </summary>
    public class JioGstLedgerSettings
    {
        public string TaxRate { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
