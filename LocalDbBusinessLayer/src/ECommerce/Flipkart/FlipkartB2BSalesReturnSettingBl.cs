/*
 * Manages Flipkart B2B sales-return settings, which come in two parts: general FlipkartSettings
 * and FlipkartGstLedgerSettings. One add call hands both lists and the user name to the data layer
 * together, one delete call goes through it, and two separate getters read each part back. Each
 * method builds a new data-layer object from CompanyId, and any exception is logged with full
 * detail and rethrown unchanged.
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

    public class FlipkartB2BSalesReturnSettingBl : IFlipkartB2BSalesReturnSettingBl
    {
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2BSalesReturnSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The parameter named FlipkartGstLedgerSettings shares its type's name; inside this method
        /// the identifier means the parameter, and it travels in the same data-layer call as the
        /// general settings rather than through a separate add.
        /// </summary>
        public void AddFlipkartB2BSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2BSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2BSalesReturnSettingDl(CompanyId);
                flipkartSalesReturnSettingDl.AddFlipkartB2BSalesReturnSettings(flipkartSalesReturnSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2BSalesReturnSettings()
        {
            try
            {
                IFlipkartB2BSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2BSalesReturnSettingDl(CompanyId);
                flipkartSalesReturnSettingDl.DeleteFlipkartB2BSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns only the general settings; the GST ledger part comes from
        /// GetFlipkartB2BSalesReturnGstLedgerSettings, so a caller needing both makes two calls,
        /// each with its own data-layer object.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings()
        {
            try
            {
                IFlipkartB2BSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2BSalesReturnSettingDl(CompanyId);
                return flipkartSalesReturnSettingDl.GetFlipkartB2BSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings()
        {
            try
            {
                IFlipkartB2BSalesReturnSettingDl flipkartSalesReturnSettingDl = new FlipkartB2BSalesReturnSettingDl(CompanyId);
                return flipkartSalesReturnSettingDl.GetFlipkartB2BSalesReturnGstLedgerSettings();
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
