/*
 * Holds one set of purchase-with-inventory template options. Boolean switches sit beside ledger,
 * supplier and tax names, and every bool starts false.
 */
using System;

namespace BusinessEntity.PurchaseWithInventoryTemplate
{
    public class PurchaseWithInventoryTemplateSettings
    {
        public bool IsCommonSupplier { get; set; }
        public bool IsAccountingWithInventory { get; set; }
        public bool IsCommonPurchaseLedger { get; set; }
        public bool IsCommonGstLedger { get; set; }
        /// <summary>
        /// ShippingExpenseLedgerName and CessLedgerName have no initializer, so unlike the strings
        /// below they start null.
        /// </summary>
        public string ShippingExpenseLedgerName { get; set; }
        public string CessLedgerName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// These strings start as string.Empty, so an unset value reads as an empty string instead
        /// of null.
        /// </summary>
        public string StateName { get; set; } = string.Empty;
        public string TaxRate { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string SupplierName { get; set; } = string.Empty;
        public string PurchaseLedger { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
    }
}
