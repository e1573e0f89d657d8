/*
 * Wraps Jio TCS mapping add, delete and get for one company around JioTcsLedgerMapperDl. It
 * constructs that object with CompanyId on every call rather than holding one. Each failure is
 * logged with exception detail and rethrown, leaving the original exception intact for the caller.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioTcsLedgerMapperBl : IJioTcsLedgerMapperBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// The company scope for every call; read-only once the constructor has set it.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public JioTcsLedgerMapperBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        public void AddJioTcsLedgerMapper(List<JioTcsMapping> jioTcsMappings, string userName)
        {
            try
            {
                // The data-layer object is created inside the try, so a failure while building it
                // is logged too.
                new JioTcsLedgerMapperDl(CompanyId).AddJioTcsLedgerMapper(jioTcsMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteJioTcsLedgerMapper()
        {
            try
            {
                new JioTcsLedgerMapperDl(CompanyId).DeleteJioTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw preserves the original exception type and stack trace.
                throw;
            }
        }

        public List<JioTcsMapping> GetJioTcsLedgerMapper()
        {
            try
            {
                // Returns the data layer's list as is.
                return new JioTcsLedgerMapperDl(CompanyId).GetJioTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio Tcs ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
