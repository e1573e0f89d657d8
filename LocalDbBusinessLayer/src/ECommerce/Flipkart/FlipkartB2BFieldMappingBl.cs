/*
 * Forwards add, delete and get requests for Flipkart B2B field mappings to a data-layer object
 * that each call creates with the stored CompanyId. Lists and the user name pass through
 * untouched, and a read returns exactly what the data layer gives back. Every failure is logged
 * with ExceptionUtility detail and then rethrown, so callers still handle their own errors.
 */
using BusinessEntity.ECommerce.Flipkart;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Flipkart
{
    using System;
    using System.Collections.Generic;
    using log4net;
    using LocalDbBusinessLayer.Interface.ECommerce.Flipkart;
    using LocalDbDataLayer.ECommerce.Flipkart;
    using LocalDbDataLayer.Interface.ECommerce.Flipkart;

    public class FlipkartB2BFieldMappingBl : IFlipkartB2BFieldMappingBl
    {
        /// <summary>
        /// Set once in the constructor and read by every method to build the data-layer object; any
        /// Guid, including Guid.Empty, is accepted as given.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2BFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public void AddFlipkartB2BFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2BFieldMappingDl flipkartFieldMappingDl = new FlipkartB2BFieldMappingDl(CompanyId);
                flipkartFieldMappingDl.AddFlipkartB2BFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2BFieldMappings()
        {
            try
            {
                IFlipkartB2BFieldMappingDl flipkartFieldMappingDl = new FlipkartB2BFieldMappingDl(CompanyId);
                flipkartFieldMappingDl.DeleteFlipkartB2BFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Because each call builds a new data-layer instance and nothing is cached here, a read
        /// after an add reflects whatever the data layer holds at that moment.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2BFieldMappings()
        {
            try
            {
                IFlipkartB2BFieldMappingDl flipkartFieldMappingDl = new FlipkartB2BFieldMappingDl(CompanyId);
                return flipkartFieldMappingDl.GetFlipkartB2BFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
