/*
 * Company-scoped access to Flipkart B2B settings, held as general FlipkartSettings plus
 * FlipkartGstLedgerSettings. Saving sends both lists and the user name in one data-layer call,
 * while reading uses two independent getters. Every method constructs its own data-layer object
 * from CompanyId and keeps nothing afterwards. Failures are logged through ExceptionUtility and
 * rethrown so the caller decides how to react.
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

    public class FlipkartB2BSettingBl : IFlipkartB2BSettingBl
    {
        public Guid CompanyId { get; }
        /// <summary>
        /// Created in a field initializer that runs during construction, so DeclaringType here is
        /// this class and its log entries are named after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FlipkartB2BSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Both setting lists and userName go to the data layer in a single call, unchanged and
        /// unchecked, so null or empty lists reach it exactly as passed.
        /// </summary>
        public void AddFlipkartB2BSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                IFlipkartB2BSettingDl flipkartSettingDl = new FlipkartB2BSettingDl(CompanyId);
                flipkartSettingDl.AddFlipkartB2BSettings(flipkartSettings, FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkart setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteFlipkartB2BSettings()
        {
            try
            {
                IFlipkartB2BSettingDl flipkartSettingDl = new FlipkartB2BSettingDl(CompanyId);
                flipkartSettingDl.DeleteFlipkartB2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkart settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartSettings> GetFlipkartB2BSettings()
        {
            try
            {
                IFlipkartB2BSettingDl flipkartSettingDl = new FlipkartB2BSettingDl(CompanyId);
                return flipkartSettingDl.GetFlipkartB2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reads the GST ledger settings through its own data-layer object; it shares no state with
        /// GetFlipkartB2BSettings, so the two can be called in either order.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings()
        {
            try
            {
                IFlipkartB2BSettingDl flipkartSettingDl = new FlipkartB2BSettingDl(CompanyId);
                return flipkartSettingDl.GetFlipkartB2BGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
