/*
 * Routes Amazon TCS mapping storage for a single company to AmazonTcsLedgerMapperDl. It constructs
 * a new data-layer object with the stored CompanyId for each add, delete or get. Any exception is
 * logged with its detail and rethrown as is, so failures still reach the caller.
 */
using BusinessEntity.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonTcsLedgerMapperBl : IAmazonTcsLedgerMapperBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Fixed at construction and passed to every data-layer call, which keeps all operations
        /// within one company.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public AmazonTcsLedgerMapperBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        public void AddAmazonTcsLedgerMapper(List<AmazonTcsMapping> amazonTcsMappings, string userName)
        {
            try
            {
                // The mappings and user name go through unchanged; this class does no validation
                // of either argument.
                new AmazonTcsLedgerMapperDl(CompanyId).AddAmazonTcsLedgerMapper(amazonTcsMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Amazon Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteAmazonTcsLedgerMapper()
        {
            try
            {
                // Takes no filter beyond CompanyId, so the scope of the delete is whatever
                // AmazonTcsLedgerMapperDl applies for that company.
                new AmazonTcsLedgerMapperDl(CompanyId).DeleteAmazonTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Amazon Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<AmazonTcsMapping> GetAmazonTcsLedgerMapper()
        {
            try
            {
                return new AmazonTcsLedgerMapperDl(CompanyId).GetAmazonTcsLedgerMapper();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Amazon Tcs ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
