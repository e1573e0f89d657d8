/*
 * Holds one bank statement line: date, ledger, deposit or withdrawal, and optional instrument
 * details. Deposit, Withdrawal and InstrumentDate are nullable, so an absent value stays null
 * rather than zero or a default date.
 */
using System;

namespace BusinessEntity
{
    public class BankStatementEntity
    {
        public DateTime TransactionDate { get; set; }
        public string LedgerName { get; set; }
        public decimal? Deposit { get; set; }
        public decimal? Withdrawal { get; set; }
        public string CostCentre { get; set; }
        public string Narration { get; set; }
        public string ReferenceNumber { get; set; }
        public string VoucherNumber { get; set; }
        public string InstrumentNumber { get; set; }
        public DateTime? InstrumentDate { get; set; }
        public string InstrumentBankName { get; set; }
    }
}
