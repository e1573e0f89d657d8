/*
 * Delegates Jio fees mapping storage for one company to JioFeesLedgerMapperDl. Each add, delete or
 * get creates a data-layer object from the stored CompanyId and forwards the call. Failures are
 * logged with detail from ExceptionUtility and rethrown unchanged, so the caller decides how to
 * recover.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioFeesLedgerMapperBl : IJioFeesLedgerMapperBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed by the constructor; working with a different company needs a new instance.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public JioFeesLedgerMapperBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        public void AddJioFeesLedgerMapper(List<JioFeesMapping> jioFeesMappings, string userName)
        {
            try
            {
                // userName goes through untouched, alongside the mappings, to the data layer.
                new JioFeesLedgerMapperDl(CompanyId).AddJioFeesLedgerMapper(jioFeesMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio fees mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteJioFeesLedgerMapper()
        {
            try
            {
                new JioFeesLedgerMapperDl(CompanyId).DeleteJioFeesLedgerMapper();
            }
            catch (Exception ex)
            {
                // The error is logged before the rethrow, so the failure is recorded even if the
                // caller handles it silently.
                _logger.Error("Exception while deleting Jio fees mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioFeesMapping> GetJioFeesLedgerMapper()
        {
            try
            {
                // Nothing is cached here; each get reads from the data layer again.
                return new JioFeesLedgerMapperDl(CompanyId).GetJioFeesLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio fees ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
