/*
 * Holds one set of Marg GSTR1 options. Boolean switches sit beside ledger, customer and tax names,
 * and every bool starts false.
 */
using System;

namespace BusinessEntity.ECommerce.Marg
{
    public class MargGSTR1Settings
    {
        public bool IsCommonCustomer { get; set; }
        public bool IsAccountingWithInventory { get; set; }
        public bool IncludeExemptedRecords { get; set; }
        public bool IsCommonSalesLedger { get; set; }
        public bool IsCommonGstLedger { get; set; }
        /// <summary>
        /// ShippingExpenseLedgerName has no initializer, so unlike the strings below it starts
        /// null.
        /// </summary>
        public string ShippingExpenseLedgerName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// These strings start as string.Empty, so an unset value reads as an empty string instead
        /// of null.
        /// </summary>
        public string StateName { get; set; } = string.Empty;
        public string TaxRate { get; set; } = string.Empty;
        public string VoucherType { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string SalesLedger { get; set; } = string.Empty;
        public string SGST { get; set; } = string.Empty;
        public string CGST { get; set; } = string.Empty;
        public string IGST { get; set; } = string.Empty;
    }
}
