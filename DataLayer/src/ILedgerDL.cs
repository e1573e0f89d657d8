/*
 * Contract for reading ledgers by category, party ledgers with their aliases, group names and a
 * per-company voucher summary filtered by search criteria.
 */
using System.Collections.Generic;
using BusinessEntity;

namespace DataLayer
{
    public interface ILedgerDL
    {
        List<Ledger> GetAllPurchaseLedgerNames();

        List<Ledger> GetAllSalesLedgerNames();

        List<Ledger> GetAllBankLedgerNames();

        List<Ledger> GetAllLedgers(); 

        /// <summary>
        /// The only method here that takes input; its criteria object decides which vouchers come
        /// back as summaries.
        /// </summary>
        List<LedgerSummary> GetAllVouchersForCompany(LedgerVouchersSearchCriteria ledgerVouchersSearchCriteria);

        List<Ledger> GetSalesLedgerForPartyName();

        Dictionary<string, string> GetSalesPartyNameLedgersWithAliasName();

        List<Ledger> GetPurchaseLedgerForPartyName();

        Dictionary<string, string> GetPurchasePartyNameLedgersWithAliasName();

        List<Ledger> GetPurchaseLedgerNames();

        List<Ledger> GetSalesLedgerNames();

        List<Ledger> GetAllTaxesLedgers();

        List<Ledger> GetAllExpenseLedgers();

        List<Ledger> GetRoundingOffLedgerNames();

        #region Party Details

        List<Ledger> GetAllGroupNames();
        #endregion
    }
}
