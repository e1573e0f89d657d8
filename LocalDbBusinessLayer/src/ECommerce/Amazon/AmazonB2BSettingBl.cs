/*
 * Forwards Amazon B2B settings for one company to AmazonB2BSettingDl. Saving passes the general
 * settings and the GST ledger settings together. Reading returns them through two separate
 * methods. Each method builds a fresh data-layer object from CompanyId and makes a single call on
 * it. Every exception is logged with a message naming the operation and then rethrown unchanged,
 * so this class adds no rules of its own beyond fixing the company.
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
    public class AmazonB2BSettingBl : IAmazonB2BSettingBl
    {
        /// <summary>
        /// Fixed at construction and passed to each data-layer object, so one instance works on one
        /// company only.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType yields this class, so the log4net logger carries its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2BSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon b2b settings.
        /// </summary>
        /// <param name="amazonSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2BSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                IAmazonB2BSettingDl amazonB2BSettingDl = new AmazonB2BSettingDl(CompanyId);
                // The two lists are handed over in one call, keeping settings and their GST ledger
                // settings in the same save.
                amazonB2BSettingDl.AddAmazonB2BSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // Any exception, including one from the data-layer constructor, is logged, and the
                // bare throw keeps the original stack trace.
                _logger.Error("Exception while adding amazon setting b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }


        /// <summary>
        /// Deletes amazon b2b settings.
        /// </summary>
        public void DeleteAmazonB2BSettings()
        {
            try
            {
                IAmazonB2BSettingDl amazonB2BSettingDl = new AmazonB2BSettingDl(CompanyId);
                amazonB2BSettingDl.DeleteAmazonB2BSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon b2b settings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonSettings> GetAmazonB2BSettings()
        {
            try
            {
                IAmazonB2BSettingDl amazonB2BSettingDl = new AmazonB2BSettingDl(CompanyId);
                // Returns the data layer's list unchanged; a failure is rethrown rather than
                // turned into an empty result.
                return amazonB2BSettingDl.GetAmazonB2BSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon gst ledger settings b2b.
        /// </summary>
        /// <returns></returns>
        public List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings()
        {
            try
            {
                IAmazonB2BSettingDl amazonB2BSettingDl = new AmazonB2BSettingDl(CompanyId);
                // Ledger settings come from a separate call on a new data-layer object, not from
                // the settings read above.
                return amazonB2BSettingDl.GetAmazonB2BGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon gst ledger settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
