/*
 * Company-scoped access to Flipkart B2C settings, made up of general FlipkartSettings and
 * FlipkartGstLedgerSettings. Saving sends both lists and the user name in one data-layer call,
 * while reading goes through two independent getters. Every method constructs its own data-layer
 * object from CompanyId and keeps nothing afterwards. Failures are logged through ExceptionUtility
 * and rethrown so the caller decides how to react.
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

    public class FlipkartB2CSettingBl : IFlipkartB2CSettingBl
    {
        public Guid CompanyId { get; }
        /// <summary>
        /// Built in a field initializer that runs during construction, so DeclaringType here is
        /// this class and its log entries carry its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2CSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Both setting lists and userName reach the data layer in a single call, unchanged and
        /// unchecked, so null or empty lists arrive exactly as passed.
        /// </summary>
        public void AddFlipkartB2CSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2CSettingDl flipkartSettingDl = new FlipkartB2CSettingDl(CompanyId);
                flipkartSettingDl.AddFlipkartB2CSettings(flipkartSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkart setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2CSettings()
        {
            try
            {
                IFlipkartB2CSettingDl flipkartSettingDl = new FlipkartB2CSettingDl(CompanyId);
                flipkartSettingDl.DeleteFlipkartB2CSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkart settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartSettings> GetFlipkartB2CSettings()
        {
            try
            {
                IFlipkartB2CSettingDl flipkartSettingDl = new FlipkartB2CSettingDl(CompanyId);
                return flipkartSettingDl.GetFlipkartB2CSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reads the GST ledger settings through a separate data-layer object; it shares no state
        /// with GetFlipkartB2CSettings, so the two can run in either order.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings()
        {
            try
            {
                IFlipkartB2CSettingDl flipkartSettingDl = new FlipkartB2CSettingDl(CompanyId);
                return flipkartSettingDl.GetFlipkartB2CGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart gst ledger settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
