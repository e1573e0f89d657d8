/*
 * Passes add, delete and get requests for Flipkart payment-settlement field mappings, typed as
 * FlipkartPaymentSettlementFieldMapping, to a data-layer object bound to the stored CompanyId.
 * Each method creates that object afresh, forwards its arguments unchanged and returns the result
 * as is, so the methods share only CompanyId and the logger. Any exception is logged with
 * ExceptionUtility detail and then rethrown, leaving error handling to the caller.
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

    public class FlipkartPaymentSettlementFieldMappingBl : IFlipkartPaymentSettlementFieldMappingBl
    {

        /// <summary>
        /// Set once by the constructor and handed to every data-layer object this class creates, so
        /// one instance always works on one company.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartPaymentSettlementFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and userName go to the data layer untouched; nothing here validates them, so
        /// empty or null input arrives there as passed.
        /// </summary>
        public void AddFlipkartPaymentSettlementFieldMapping(List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingDl flipkartPaymentSettlementFieldMappingDl = new FlipkartPaymentSettlementFieldMappingDl(CompanyId);
                flipkartPaymentSettlementFieldMappingDl.AddFlipkartPaymentSettlementFieldMapping(flipkartPaymentSettlementFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Flipkart payment settlement field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so upper layers see the same
                // failure that was logged here.
                throw;
            }
        }

        public void DeleteFlipkartPaymentSettlementFieldMappings()
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingDl flipkartPaymentSettlementFieldMappingDl = new FlipkartPaymentSettlementFieldMappingDl(CompanyId);
                flipkartPaymentSettlementFieldMappingDl.DeleteFlipkartPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Nothing is cached, so each read builds a new data-layer instance and returns whatever it
        /// reports at that moment.
        /// </summary>
        public List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentSettlementFieldMappings()
        {
            try
            {
                IFlipkartPaymentSettlementFieldMappingDl flipkartPaymentSettlementFieldMappingDl = new FlipkartPaymentSettlementFieldMappingDl(CompanyId);
                return flipkartPaymentSettlementFieldMappingDl.GetFlipkartPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }

}
