/*
 * Passes Amazon B2B field mappings for one company to the data layer. Each of the three methods
 * builds a fresh AmazonB2BFieldMappingDl from CompanyId and makes one call on it. On any exception
 * it logs an operation-specific message and rethrows the exception unchanged. Only the company id
 * and the logger are kept between calls, so the methods carry no shared state that would force a
 * call order here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.ECommerce.Amazon;
using LocalDbBusinessLayer.Interface.ECommerce.Amazon;
using LocalDbDataLayer.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Amazon
{
    public class AmazonB2BFieldMappingBl : IAmazonB2BFieldMappingBl
    {
        /// <summary>
        /// Set once in the constructor and handed to every data-layer object this class builds, so
        /// an instance only reaches one company's mappings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType resolves to this class, so the log4net logger is named after it and
        /// entries can be filtered by class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2BFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon b2b field mapping.
        /// </summary>
        /// <param name="amazonFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2BFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object per call means nothing built by one call is reused by
                // the next.
                IAmazonB2BFieldMappingDl amazonB2BFieldMappingDl = new AmazonB2BFieldMappingDl(CompanyId);
                amazonB2BFieldMappingDl.AddAmazonB2BFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // The bare throw rethrows the caught exception with its original stack trace, so
                // callers still see the failure after it has been logged.
                _logger.Error("Exception while adding amazon field mapping b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon b2b field mappings.
        /// </summary>
        public void DeleteAmazonB2BFieldMappings()
        {
            try
            {
                IAmazonB2BFieldMappingDl amazonB2BFieldMappingDl = new AmazonB2BFieldMappingDl(CompanyId);
                amazonB2BFieldMappingDl.DeleteAmazonB2BFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon field mapping b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon b2b field mappings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonFieldMapping> GetAmazonB2BFieldMappings()
        {
            try
            {
                IAmazonB2BFieldMappingDl amazonB2BFieldMappingDl = new AmazonB2BFieldMappingDl(CompanyId);
                return amazonB2BFieldMappingDl.GetAmazonB2BFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon field mapping b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
