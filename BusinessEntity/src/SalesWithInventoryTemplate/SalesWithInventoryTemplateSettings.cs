/*
 * Plain settings row for the sales-with-inventory import with no logic; StateName through IGST
 * start as empty strings so an untouched row reads empty rather than null, whereas the two ledger
 * names and CreatedBy start null and the flags false.
 */
using System;

namespace BusinessEntity.SalesWithInventoryTemplate
{
    /// <summary>
    /// Holds ledger defaults for a sales-with-inventory import, one row per state and tax rate.
    /// </summary>
    public class SalesWithInventoryTemplateSettings
    {
        public bool IsCommonCustomer { get; set; }
        public bool IsAccountingWithInventory { get; set; }
        public bool IsCommonSalesLedger { get; set; }
        public bool IsCommonGstLedger { get; set; }
        public string ShippingExpenseLedgerName { get; set; }
        public string CessLedgerName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string StateName { get; set; } = string.Empty;
        /// <summary>
        /// TaxRate is held as text, so an unset rate is an empty string, not zero.
        /// </summary>
        public string TaxRate { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string SalesLedger { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
    }
}
