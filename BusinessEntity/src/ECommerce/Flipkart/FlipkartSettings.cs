/*
 * Holds ledger choices for a StateName and TaxRate: the voucher type, customer, sales ledger and
 * the SGST, CGST and IGST ledgers. It also has flags for a common customer, sales ledger or GST
 * ledger, and for accounting with inventory.
 */
using System;

namespace BusinessEntity.ECommerce.Flipkart
{
    public class FlipkartSettings
    {
        public string StateName { get; set; } = string.Empty;
        public string TaxRate { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string SalesLedger { get; set; } = string.Empty;
        public bool IsCommonCustomer { get; set; }
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
        public bool IsAccountingWithInventory { get; set; }
        public bool IsCommonSalesLedger { get; set; }
        public bool IsCommonGstLedger { get; set; }
        /// <summary>
        /// This field has no initializer, so it starts as null, and the type has no gift-wrap
        /// ledger field.
        /// </summary>
        public string ShippingExpenseLedgerName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
