/*
 * Scopes ledger-narration storage to one company and one ledger. The two IDs passed to the
 * constructor are fixed for the object's lifetime and handed to a new LedgerDl on every call.
 * Narrations can be added under a user name, read for a PririRaContext, or deleted for a context.
 * Each failure is logged with exception detail and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using LocalDbBusinessLayer.Interface;
using LocalDbDataLayer;
using LocalDbDataLayer.Interface;
using Utility;

namespace LocalDbBusinessLayer
{
    public class LedgerBl : ILedgerBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Set only by the constructor and read-only afterwards, so one LedgerBl always targets the
        /// same company and ledger.
        /// </summary>
        public Guid CompanyId { get; }

        public string LedgerId { get; }

        #endregion

        #region Constructor(s)

        public LedgerBl(Guid companyId, string ledgerId)
        {
            CompanyId = companyId;
            LedgerId = ledgerId;
        }

        #endregion

        #region Public Method(s)

        public void AddLedgerNarration(List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName)
        {
            try
            {
                new LedgerDl(CompanyId, LedgerId).AddLedgerNarration(ledgerNarrationEntities, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding ledger narration map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<ILedgerNarrationEntity> GetLedgerNarrations(PririRaContext pririRaContext)
        {
            try
            {
                return new LedgerDl(CompanyId, LedgerId).GetLedgerNarrations(pririRaContext);
            }
            catch (Exception ex)
            {
                // The context is joined into the message through its string form; a null context
                // adds an empty string rather than throwing.
                _logger.Error("Exception while getting ledger narration map for " + pririRaContext + ". Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteLedgerNarration(PririRaContext pririRaContext)
        {
            try
            {
                new LedgerDl(CompanyId, LedgerId).DeleteLedgerNarration(pririRaContext);
            }
            catch (Exception ex)
            {
                // Uses an interpolated message; the context again appears through its string form,
                // and a null gives empty text.
                _logger.Error($"Exception while deleting ledger narration for context {pririRaContext}. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
