/*
 * Passes Amazon payment settlement field mappings for one company to
 * AmazonPaymentSettlementFieldMappingDl. Unlike the other Amazon mapping classes, it works with
 * AmazonPaymentSettlementFieldMapping rather than AmazonFieldMapping. Each method creates its own
 * data-layer object from CompanyId and makes a single call. Every exception is logged and rethrown
 * unchanged. Only the company id and logger are kept between calls.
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
    public class AmazonPaymentSettlementFieldMappingBl : IAmazonPaymentSettlementFieldMappingBl
    {
        /// <summary>
        /// Handed to every data-layer object created here, so an instance only reaches one
        /// company's settlement mappings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType gives this class, so the logger carries its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonPaymentSettlementFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon payment settlement field mapping.
        /// </summary>
        /// <param name="amazonPaymentSettlementFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonPaymentSettlementFieldMapping(List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object per call means no object built here is reused across
                // calls.
                IAmazonPaymentSettlementFieldMappingDl amazonPaymentSettlementFieldMappingDl = new AmazonPaymentSettlementFieldMappingDl(CompanyId);
                // The list and user name go through untouched; this layer adds no checks before
                // the save.
                amazonPaymentSettlementFieldMappingDl.AddAmazonPaymentSettlementFieldMapping(amazonPaymentSettlementFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // The catch spans the constructor and the call, and throw; preserves the original
                // stack trace after logging.
                _logger.Error("Exception while adding Amazon payment settlement field mapping. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon payment settlement field mappings.
        /// </summary>
        public void DeleteAmazonPaymentSettlementFieldMappings()
        {
            try
            {
                IAmazonPaymentSettlementFieldMappingDl amazonPaymentSettlementFieldMappingDl = new AmazonPaymentSettlementFieldMappingDl(CompanyId);
                // Takes no argument, so the delete covers whatever the data layer ties to
                // CompanyId.
                amazonPaymentSettlementFieldMappingDl.DeleteAmazonPaymentSettlementFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting Amazon field mapping. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon payment settlement field mappings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings()
        {
            try
            {
                IAmazonPaymentSettlementFieldMappingDl amazonPaymentSettlementFieldMappingDl = new AmazonPaymentSettlementFieldMappingDl(CompanyId);
                // Returned as given by the data layer, without copying or filtering.
                return amazonPaymentSettlementFieldMappingDl.GetAmazonPaymentSettlementFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Amazon field mapping. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
