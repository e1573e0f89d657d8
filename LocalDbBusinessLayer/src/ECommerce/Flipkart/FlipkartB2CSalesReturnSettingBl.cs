/*
 * Manages Flipkart B2C sales-return settings, split into general FlipkartSettings and
 * FlipkartGstLedgerSettings. One add call passes both lists and the user name to the data layer
 * together, one delete call goes through it, and two separate getters read each part back. Each
 * method builds a new data-layer object from CompanyId, and any exception is logged with detail
 * and rethrown unchanged.
 */
using System.Reflection;
using BusinessEntity.ECommerce.Flipkart;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Flipkart
{
    using System;
    using System.Collections.Generic;
    using log4net;
    using LocalDbBusinessLayer.Interface.ECommerce.Flipkart;
    using LocalDbDataLayer.ECommerce.Flipkart;
    using LocalDbDataLayer.Interface.ECommerce.Flipkart;

    public class FlipkartB2CSalesReturnSettingBl : IFlipkartB2CSalesReturnSettingBl
    {
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2CSalesReturnSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The parameter named FlipkartGstLedgerSettings shares its type's name; within this method
        /// the identifier means the parameter, and it is sent in the same data-layer call as the
        /// general settings rather than by a separate add.
        /// </summary>
        public void AddFlipkartB2CSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2CSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2CSalesReturnSettingDl(CompanyId);
                flipkartSalesReturnSettingDl.AddFlipkartB2CSalesReturnSettings(flipkartSalesReturnSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2CSalesReturnSettings()
        {
            try
            {
                IFlipkartB2CSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2CSalesReturnSettingDl(CompanyId);
                flipkartSalesReturnSettingDl.DeleteFlipkartB2CSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns only the general settings; the GST ledger part comes from
        /// GetFlipkartB2CSalesReturnGstLedgerSettings, so a caller needing both makes two calls,
        /// each with its own data-layer object.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings()
        {
            try
            {
                IFlipkartB2CSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2CSalesReturnSettingDl(CompanyId);
                return flipkartSalesReturnSettingDl.GetFlipkartB2CSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings()
        {
            try
            {
                IFlipkartB2CSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2CSalesReturnSettingDl(CompanyId);
                return flipkartSalesReturnSettingDl.GetFlipkartB2CSalesReturnGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing after logging keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
