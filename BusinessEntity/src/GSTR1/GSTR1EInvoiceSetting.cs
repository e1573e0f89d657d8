/*
 * Gathers the GSTR1 e-invoice file path together with its sales ledger rows and tax ledger rows.
 */
using System.Collections.Generic;

namespace BusinessEntity.GSTR1
{
    public class GSTR1EInvoiceSetting
    {
        /// <summary>
        /// Both lists are created empty here, so callers can add rows or loop over them at once.
        /// GSTR1EInvoiceFilePath stays null until it is set.
        /// </summary>
        public GSTR1EInvoiceSetting()
        {
            Gstr1EInvoiceSalesLedgerSettings = new List<GSTR1EInvoiceSalesLedgerSetting>();
            Gstr1EInvoiceTaxLedgerSettings = new List<GSTR1EInvoiceTaxLedgerSetting>();
        }
        public string GSTR1EInvoiceFilePath { get; set; }
        public List<GSTR1EInvoiceSalesLedgerSetting> Gstr1EInvoiceSalesLedgerSettings { get; set; }
        public List<GSTR1EInvoiceTaxLedgerSetting> Gstr1EInvoiceTaxLedgerSettings { get; set; }
    }
}
