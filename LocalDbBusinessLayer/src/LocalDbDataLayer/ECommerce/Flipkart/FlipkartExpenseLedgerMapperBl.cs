/*
 * Handles Flipkart expense mapping persistence for one company by delegating add, delete and get
 * to FlipkartExpenseLedgerMapperDl, which is rebuilt with CompanyId on every call. Nothing is
 * cached here, so a get right after an add or delete reflects whatever the data layer stores.
 * Errors are logged with full detail and rethrown unchanged.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    public class FlipkartExpenseLedgerMapperBl : IFlipkartExpenseLedgerMapperBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Read-only after construction; apart from the logger, this is the only state the class
        /// holds.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public FlipkartExpenseLedgerMapperBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        public void AddFlipkartExpenseLedgerMapper(List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName)
        {
            try
            {
                // The data-layer object is built inside the try, so a failure in its constructor
                // is logged as well.
                new FlipkartExpenseLedgerMapperDl(CompanyId).AddFlipkartExpenseLedgerMapper(flipkartExpenseMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Flipkart Expense mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartExpenseLedgerMapper()
        {
            try
            {
                new FlipkartExpenseLedgerMapperDl(CompanyId).DeleteFlipkartExpenseLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart Expense mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows the caught exception with its original stack trace.
                throw;
            }
        }

        public List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper()
        {
            try
            {
                // Returns the data layer's list directly, without copying or filtering it.
                return new FlipkartExpenseLedgerMapperDl(CompanyId).GetFlipkartExpenseLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart Expense ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
