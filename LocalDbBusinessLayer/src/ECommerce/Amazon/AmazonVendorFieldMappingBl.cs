/*
 * Passes Amazon vendor field mappings for one company to the data layer. Each of add, delete and
 * get builds a fresh AmazonVendorFieldMappingDl from CompanyId and makes one call on it. Any
 * exception is logged with an operation-specific message and rethrown unchanged. No state beyond
 * the company id and the logger survives between calls, so this class imposes no call order.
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
    public class AmazonVendorFieldMappingBl : IAmazonVendorFieldMappingBl
    {
        /// <summary>
        /// Fixed at construction and given to every data-layer object, binding the instance to one
        /// company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Named after this class through DeclaringType, so vendor-mapping failures are
        /// identifiable in the log.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonVendorFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon vendor field mapping.
        /// </summary>
        /// <param name="amazonFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonVendorFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                // A separate data-layer object per call; nothing built here is reused by later
                // calls.
                IAmazonVendorFieldMappingDl amazonVendorFieldMappingDl = new AmazonVendorFieldMappingDl(CompanyId);
                amazonVendorFieldMappingDl.AddAmazonVendorFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // Logged with its detail, then rethrown by the bare throw with its stack trace
                // intact.
                _logger.Error("Exception while adding amazon field mapping Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon vendor field mappings.
        /// </summary>
        public void DeleteAmazonVendorFieldMappings()
        {
            try
            {
                IAmazonVendorFieldMappingDl amazonVendorFieldMappingDl = new AmazonVendorFieldMappingDl(CompanyId);
                amazonVendorFieldMappingDl.DeleteAmazonVendorFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon field mapping Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon vendor field mappings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonFieldMapping> GetAmazonVendorFieldMappings()
        {
            try
            {
                IAmazonVendorFieldMappingDl amazonVendorFieldMappingDl = new AmazonVendorFieldMappingDl(CompanyId);
                // Returns the data layer's list unchanged; a failure is rethrown, not turned into
                // an empty list.
                return amazonVendorFieldMappingDl.GetAmazonVendorFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon field mapping Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
