/*
 * Bank statement line that records each movement in both local and foreign currency, with a
 * currency symbol string. All four amount fields are nullable decimals, so a missing side stays
 * null; nothing here checks that local and foreign amounts agree.
 */
using System;

namespace BusinessEntity
{
    public class BankStatementWithForeignCurrencyEntity
    {
        public DateTime TransactionDate { get; set; }
        public string LedgerName { get; set; }
        public decimal? LocalDeposit { get; set; }
        public decimal? LocalWithdrawal { get; set; }
        public decimal? ForeignDeposit { get; set; }
        public decimal? ForeignWithdrawal { get; set; }
        public string ForeignCurrencySymbol { get; set; }
        public string CostCentre { get; set; }
        public string Narration { get; set; }
        public string ReferenceNumber { get; set; }
        public string VoucherNumber { get; set; }
        public string InstrumentNumber { get; set; }
        public DateTime? InstrumentDate { get; set; }
        public string InstrumentBankName { get; set; }
    }
}
