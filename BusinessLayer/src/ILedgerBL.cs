using BusinessEntity;
using System.Collections.Generic;

namespace BusinessLayer
{
    /// <summary>
    /// Ledger lookups from the accounting software for pick lists and reports: purchase, sales,
    /// bank, party, tax, expense, rounding off and group lists, and vouchers.
    /// </summary>
    public interface ILedgerBL
    {
        /// <summary>
        /// This method will return all purchase ledger names found in tally.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllPurchaseLedgerNames();

        /// <summary>
        /// This method will all sales ledger names found in tally.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllSalesLedgerNames();

        /// <summary>
        /// this method will return list of all the bank ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllBankLedgerNames();

        /// <summary>
        /// this method will return list of all the vouchers.
        /// </summary>
        /// <returns></returns>
        List<LedgerSummary> GetAllVouchersForCompany(LedgerVouchersSearchCriteria ledgerVouchersSearchCriteria);

        /// <summary>
        /// this method will return list of all the ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllLedgers();

        /// <summary>
        /// this method will return ledgers for sales party name.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetSalesLedgerForPartyName();

        /// <summary>
        /// this mehtod will return sales party name ledgers with alias name
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetSalesPartyNameLedgersWithAliasName();

        /// <summary>
        /// this method will return ledgers for purchase party name.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetPurchaseLedgerForPartyName();

        /// <summary>
        /// this mehtod will return purchase party name ledgers with alias name
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> GetPurchasePartyNameLedgersWithAliasName();

        /// <summary>
        /// this method will retrun list of all the purchase ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetPurchaseLedgerNames();

        /// <summary>
        /// this method will return list of all the sales ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetSalesLedgerNames();

        /// <summary>
        /// this method will return list of all the tax ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllTaxesLedgers();

        /// <summary>
        /// this method will return list of all the expense ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllExpenseLedgers();

        /// <summary>
        /// this method will return list of all the rounding off ledgers.
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetRoundingOffLedgerNames();

        /// <summary>
        /// this method will return list of all the group names
        /// </summary>
        /// <returns></returns>
        List<Ledger> GetAllGroupNames();
    }
}
