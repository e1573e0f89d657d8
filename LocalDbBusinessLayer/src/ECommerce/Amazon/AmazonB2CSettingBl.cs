/*
 * Forwards Amazon B2C settings for one company to AmazonB2CSettingDl. Saving passes the general
 * settings and the GST ledger settings together in one call. Reading them back uses two separate
 * methods. Each method builds a fresh data-layer object from CompanyId and makes one call. Every
 * exception is logged with an operation-specific message and rethrown unchanged, so the only rule
 * this class adds is the fixed company id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbBusinessLayer.Interface.ECommerce.Amazon;
using LocalDbDataLayer.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Amazon
{
    public class AmazonB2CSettingBl : IAmazonB2CSettingBl
    {
        /// <summary>
        /// Set once and passed to each data-layer object, binding the instance to one company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType yields this class, naming the log4net logger after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2CSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon b2c settings.
        /// </summary>
        /// <param name="amazonSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2CSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                IAmazonB2CSettingDl amazonB2CSettingDl = new AmazonB2CSettingDl(CompanyId);
                // Settings and GST ledger settings go to the data layer in the same call, not as
                // two separate saves.
                amazonB2CSettingDl.AddAmazonB2CSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // Logged, then rethrown with throw; so the original exception type and stack trace
                // reach the caller.
                _logger.Error("Exception while adding amazon setting B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon b2c settings.
        /// </summary>
        public void DeleteAmazonB2CSettings()
        {
            try
            {
                IAmazonB2CSettingDl amazonB2CSettingDl = new AmazonB2CSettingDl(CompanyId);
                amazonB2CSettingDl.DeleteAmazonB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon b2c settings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonSettings> GetAmazonB2CSettings()
        {
            try
            {
                IAmazonB2CSettingDl amazonB2CSettingDl = new AmazonB2CSettingDl(CompanyId);
                // The data layer's list is returned unchanged; failures are rethrown rather than
                // mapped to an empty list.
                return amazonB2CSettingDl.GetAmazonB2CSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon gst ledger settings b2c.
        /// </summary>
        /// <returns></returns>
        public List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings()
        {
            try
            {
                IAmazonB2CSettingDl amazonB2CSettingDl = new AmazonB2CSettingDl(CompanyId);
                // Read through a new data-layer object, independent of the settings read.
                return amazonB2CSettingDl.GetAmazonB2CGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon gst ledger settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
