using System;

namespace BusinessEntity.ECommerce.Amazon
{
    /// <summary>
    /// SGST, CGST and IGST ledger names for one Amazon tax rate.
    /// </summary>
    public class AmazonGstLedgerSettings
    {
        public string TaxRate { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
