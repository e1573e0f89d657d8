/*
 * Keeps Flipkart TCS mapping operations for one company behind a thin wrapper over
 * FlipkartTcsLedgerMapperDl. Add takes the mappings and a user name, while delete and get take
 * nothing. Each builds a new data-layer object from the stored CompanyId. Exceptions are logged
 * with ExceptionUtility detail and then rethrown, so this layer never swallows a failure.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    public class FlipkartTcsLedgerMapperBl : IFlipkartTcsLedgerMapperBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigned once in the constructor; every method reads it to scope the data layer.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public FlipkartTcsLedgerMapperBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        public void AddFlipkartTcsLedgerMapper(List<FlipkartTcsMapping> flipkartTcsMappings, string userName)
        {
            try
            {
                // Argument checks, including for null or empty lists, are left to
                // FlipkartTcsLedgerMapperDl.
                new FlipkartTcsLedgerMapperDl(CompanyId).AddFlipkartTcsLedgerMapper(flipkartTcsMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Flipkart Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartTcsLedgerMapper()
        {
            try
            {
                new FlipkartTcsLedgerMapperDl(CompanyId).DeleteFlipkartTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper()
        {
            try
            {
                // The list comes back exactly as the data layer returns it.
                return new FlipkartTcsLedgerMapperDl(CompanyId).GetFlipkartTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart Tcs ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
