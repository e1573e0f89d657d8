/*
 * Forwards add, delete and get requests for Flipkart B2C field mappings to a data-layer object
 * that each call creates from the stored CompanyId. Arguments and results pass through unchanged.
 * Every exception is logged with ExceptionUtility detail and rethrown, so errors surface to the
 * caller after being recorded here.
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

    public class FlipkartB2CFieldMappingBl : IFlipkartB2CFieldMappingBl
    {
        /// <summary>
        /// Assigned once by the constructor and read by each method to build its data-layer object;
        /// the value is used exactly as given.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2CFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public void AddFlipkartB2CFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IFlipkartB2CFieldMappingDl flipkartFieldMappingDl = new FlipkartB2CFieldMappingDl(CompanyId);
                flipkartFieldMappingDl.AddFlipkartB2CFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkart field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2CFieldMappings()
        {
            try
            {
                IFlipkartB2CFieldMappingDl flipkartFieldMappingDl = new FlipkartB2CFieldMappingDl(CompanyId);
                flipkartFieldMappingDl.DeleteFlipkartB2CFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkart field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// No result is cached here, so every call builds a new data-layer instance and returns
        /// whatever that instance reports at that moment.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2CFieldMappings()
        {
            try
            {
                IFlipkartB2CFieldMappingDl flipkartFieldMappingDl = new FlipkartB2CFieldMappingDl(CompanyId);
                return flipkartFieldMappingDl.GetFlipkartB2CFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
