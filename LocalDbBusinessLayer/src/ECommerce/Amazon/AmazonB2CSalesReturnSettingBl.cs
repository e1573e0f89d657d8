/*
 * Forwards Amazon B2C sales-return settings for one company to AmazonB2CSalesReturnSettingDl. The
 * add method saves the settings list and the GST ledger settings list in a single call. Two
 * separate get methods read them back, one list each. Each method builds a new data-layer object
 * from CompanyId, so only that id and the logger are shared between calls. Every exception is
 * logged with a message naming the operation and then rethrown unchanged.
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
    public class AmazonB2CSalesReturnSettingBl : IAmazonB2CSalesReturnSettingBl
    {
        /// <summary>
        /// Every data-layer object built here receives this id, so an instance only touches one
        /// company's settings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Named through DeclaringType, so entries identify this class as the source.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2CSalesReturnSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazonB2CSalesReturn setting b2c.
        /// </summary>
        /// <param name="AmazonB2CSalesReturnSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2CSalesReturnSettings(List<AmazonSettings> AmazonB2CSalesReturnSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                IAmazonB2CSalesReturnSettingDl amazonB2CSalesReturnSettingDl = new AmazonB2CSalesReturnSettingDl(CompanyId);
                // Both lists travel in one call rather than two separate saves. Readers must fetch
                // them back through GetAmazonB2CSalesReturnSettings and
                // GetAmazonB2CSalesReturnGstLedgerSettings.
                amazonB2CSalesReturnSettingDl.AddAmazonB2CSalesReturnSettings(AmazonB2CSalesReturnSettings,
                    AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // The catch includes failures from the data-layer constructor. The bare throw
                // rethrows the same exception after logging.
                _logger.Error("Exception while adding AmazonB2CSalesReturn setting B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazonB2CSalesReturn b2c settings.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnSettings()
        {
            try
            {
                IAmazonB2CSalesReturnSettingDl amazonB2CSalesReturnSettingDl = new AmazonB2CSalesReturnSettingDl(CompanyId);
                // Takes no filter, so the delete covers whatever the data layer scopes by
                // CompanyId.
                amazonB2CSalesReturnSettingDl.DeleteAmazonB2CSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting AmazonB2CSalesReturn settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazonB2CSalesReturn b2c settings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonSettings> GetAmazonB2CSalesReturnSettings()
        {
            try
            {
                IAmazonB2CSalesReturnSettingDl amazonB2CSalesReturnSettingDl = new AmazonB2CSalesReturnSettingDl(CompanyId);
                // Returned exactly as the data layer gives it, with no copying or filtering here.
                return amazonB2CSalesReturnSettingDl.GetAmazonB2CSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting AmazonB2CSalesReturn settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazonB2CSalesReturn gst ledger settings b2c.
        /// </summary>
        /// <returns></returns>
        public List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings()
        {
            try
            {
                IAmazonB2CSalesReturnSettingDl amazonB2CSalesReturnSettingDl = new AmazonB2CSalesReturnSettingDl(CompanyId);
                // Uses its own data-layer object, separate from the settings read above.
                return amazonB2CSalesReturnSettingDl.GetAmazonB2CSalesReturnGstLedgerSettings();
            }
            catch (Exception exception)
            {
                // A failed read is logged and rethrown, so callers never get a silent empty list
                // from this layer.
                _logger.Error("Exception while getting AmazonB2CSalesReturn gst ledger settings B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
