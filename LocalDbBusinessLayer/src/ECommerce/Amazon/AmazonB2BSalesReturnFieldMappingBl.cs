/*
 * Passes add, delete and get requests for Amazon B2B sales-return field mappings to a data-layer
 * object bound to the company given at construction. Each method creates a fresh data-layer
 * instance from CompanyId, forwards its arguments unchanged, and returns the result as is. On any
 * exception it writes the detail to the class logger and rethrows the same exception. Nothing is
 * cached between calls, so CompanyId and the logger are the only shared state and this class needs
 * no particular call order.
 */
using BusinessEntity.ECommerce.Amazon;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Amazon
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;
    using LocalDbBusinessLayer.Interface.ECommerce.Amazon;
    using LocalDbDataLayer.ECommerce.Amazon;
    using LocalDbDataLayer.Interface.ECommerce.Amazon;

    public class AmazonB2BSalesReturnFieldMappingBl : IAmazonB2BSalesReturnFieldMappingBl
    {
        public Guid CompanyId { get; }
        /// <summary>
        /// The field initializer runs inside the constructor, so GetCurrentMethod().DeclaringType
        /// resolves to this class and log entries carry its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2BSalesReturnFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public void AddAmazonB2BSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                IAmazonB2BSalesReturnFieldMappingDl amazonSalesReturnFieldMappingDl = new AmazonB2BSalesReturnFieldMappingDl(CompanyId);
                amazonSalesReturnFieldMappingDl.AddAmazonB2BSalesReturnFieldMapping(amazonSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure after it has been logged instead of a silent return.
                throw;
            }
        }

        public void DeleteAmazonB2BSalesReturnFieldMappings()
        {
            try
            {
                IAmazonB2BSalesReturnFieldMappingDl amazonSalesReturnFieldMappingDl = new AmazonB2BSalesReturnFieldMappingDl(CompanyId);
                amazonSalesReturnFieldMappingDl.DeleteAmazonB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings()
        {
            try
            {
                IAmazonB2BSalesReturnFieldMappingDl amazonSalesReturnFieldMappingDl = new AmazonB2BSalesReturnFieldMappingDl(CompanyId);
                return amazonSalesReturnFieldMappingDl.GetAmazonB2BSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
