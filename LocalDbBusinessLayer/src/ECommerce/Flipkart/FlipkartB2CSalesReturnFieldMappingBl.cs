/*
 * Company-scoped entry point for Flipkart B2C sales-return field mappings, built from
 * FlipkartFieldMapping entries. Add, delete and get each construct their own data-layer object
 * from CompanyId and delegate to it in one call, so no data carries over between methods. A
 * failure is logged with full exception detail and rethrown, so this layer records the error
 * without hiding it.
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

    public class FlipkartB2CSalesReturnFieldMappingBl : IFlipkartB2CSalesReturnFieldMappingBl
    {
        /// <summary>
        /// Fixed at construction; each data-layer object created here receives this value, so one
        /// instance always targets one company.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2CSalesReturnFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and userName go to the data layer unchanged; nothing here checks them, so an
        /// empty or null list arrives there as passed.
        /// </summary>
        public void AddFlipkartB2CSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2CSalesReturnFieldMappingDl(CompanyId);
                flipkartSalesReturnFieldMappingDl.AddFlipkartB2CSalesReturnFieldMapping(flipkartSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the caught exception with its stack trace intact, so the
                // caller sees the same failure that was just logged.
                throw;
            }
        }

        public void DeleteFlipkartB2CSalesReturnFieldMappings()
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2CSalesReturnFieldMappingDl(CompanyId);
                flipkartSalesReturnFieldMappingDl.DeleteFlipkartB2CSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartFieldMapping> GetFlipkartB2CSalesReturnFieldMappings()
        {
            try
            {
                IFlipkartB2CSalesReturnFieldMappingDl flipkartSalesReturnFieldMappingDl = new FlipkartB2CSalesReturnFieldMappingDl(CompanyId);
                return flipkartSalesReturnFieldMappingDl.GetFlipkartB2CSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
