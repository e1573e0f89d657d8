using BusinessEntity;
using BusinessLayer.Interface;
using DataLayer;
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace BusinessLayer
{
    /// <summary>
    /// Reads the various ledger lists through a new LedgerDL on each call; each method passes
    /// straight through to the matching data layer method.
    /// </summary>
    public class LedgerBL : ILedgerBL
    {
        #region Global Declaration

        //create an instance of ILog to log exceptions
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declaration

        /// <summary>
        /// This method will return all purchase ledger names.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllPurchaseLedgerNames()
        {
            try
            {
                // A new data layer object per call means nothing is cached between calls.
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllPurchaseLedgerNames();
            }
            catch (Exception exception)
            {
                // Methods down to GetPurchaseLedgerNames rethrow without logging; only the tax,
                // expense, rounding off and group methods log first.
                throw;
            }
        }

        /// <summary>
        /// This method will all sales ledger names.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllSalesLedgerNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllSalesLedgerNames();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the bank ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllBankLedgerNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllBankLedgerNames();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will vouchers ledgers.
        /// </summary>
        /// <returns></returns>
        public List<LedgerSummary> GetAllVouchersForCompany(LedgerVouchersSearchCriteria ledgerVouchersSearchCriteria)
        {
            // Passes the search criteria to the data layer unchanged, so any checks on them are
            // left to the data layer.
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllVouchersForCompany(ledgerVouchersSearchCriteria);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the ledger.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllLedgers()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllLedgers();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return ledgers for sales party name
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetSalesLedgerForPartyName()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetSalesLedgerForPartyName();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return party ledger name with alias name.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetSalesPartyNameLedgersWithAliasName()
        {
            try
            {
                // Maps each sales party ledger name to its alias name, as the data layer returns
                // it.
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return ledgers for purchase party name.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetPurchaseLedgerForPartyName()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetPurchaseLedgerForPartyName();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return party ledger name with alias name.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetPurchasePartyNameLedgersWithAliasName()
        {
            try
            {
                // Maps each purchase party ledger name to its alias name, as the data layer
                // returns it.
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return purchase ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetPurchaseLedgerNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetPurchaseLedgerNames();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return sales ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetSalesLedgerNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetSalesLedgerNames();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the tax ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllTaxesLedgers()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllTaxesLedgers();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the expense ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllExpenseLedgers()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetAllExpenseLedgers();
            }
            catch (Exception exception)
            {
                // This logs the same message as the tax ledger read, so the log alone cannot tell
                // which of the two calls failed.
                _logger.Error("Exception while getting tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the rounding off ledgers.
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetRoundingOffLedgerNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                return ledgerDL.GetRoundingOffLedgerNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the group names
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllGroupNames()
        {
            try
            {
                ILedgerDL ledgerDL = new LedgerDL();

                // Group names come back as Ledger objects rather than plain strings.
                return ledgerDL.GetAllGroupNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all group names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
