/*
 * Company-scoped entry point for Flipkart B2B sales-return field mappings, built from
 * FlipkartFieldMapping entries. Add, delete and get each construct their own data-layer object
 * from CompanyId and delegate to it in a single call, so no state passes between methods. A
 * failure is logged with full exception detail and rethrown, so this layer records the error but
 * never swallows it.
 */
using BusinessEntity.ECommerce.Flipkart;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Flipkart
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using LocalDbBusinessLayer.Interface.ECommerce.Flipkart;
    using LocalDbDataLayer.ECommerce.Flipkart;
    using LocalDbDataLayer.Interface.ECommerce.Flipkart;

    public class FlipkartB2BSalesReturnFieldMappingBl : IFlipkartB2BSalesReturnFieldMappingBl
    {
        /// <summary>
        /// Fixed at construction; every data-layer object this class creates receives this value,
        /// so one instance always works against one company.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2BSalesReturnFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Both arguments reach the data layer unchanged; this method does no validation, so an
        /// empty or null list arrives there exactly as passed.
        /// </summary>
        public void AddFlipkartB2BSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2BSalesReturnFieldMappingDl(CompanyId);
                flipkartSalesReturnFieldMappingDl.AddFlipkartB2BSalesReturnFieldMapping(flipkartSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing with a bare throw keeps the original stack trace, so upper layers see
                // the same failure that was logged here.
                throw;
            }
        }

        public void DeleteFlipkartB2BSalesReturnFieldMappings()
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2BSalesReturnFieldMappingDl(CompanyId);
                flipkartSalesReturnFieldMappingDl.DeleteFlipkartB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartFieldMapping> GetFlipkartB2BSalesReturnFieldMappings()
        {
            try
            {
                IFlipkartB2BSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2BSalesReturnFieldMappingDl(CompanyId);
                return flipkartSalesReturnFieldMappingDl.GetFlipkartB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
