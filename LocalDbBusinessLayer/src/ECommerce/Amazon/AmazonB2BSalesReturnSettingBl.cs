/*
 * Passes Amazon B2B sales-return settings for one company to AmazonB2BSalesReturnSettingDl. The
 * add method hands the settings list and the GST ledger settings list over in a single call.
 * Reading them back takes two separate methods, one per list. Each method builds its own
 * data-layer object from CompanyId, so nothing but that id and the logger is shared between calls.
 * Every failure is logged with a message naming the operation and then rethrown as is.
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
    public class AmazonB2BSalesReturnSettingBl : IAmazonB2BSalesReturnSettingBl
    {
        /// <summary>
        /// Every data-layer object built here receives this id, which ties the instance to one
        /// company for its lifetime.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Named after this class through DeclaringType, so log entries show which settings class
        /// failed.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2BSalesReturnSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazonSalesReturn setting b2b.
        /// </summary>
        /// <param name="amazonSalesReturnSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2BSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                IAmazonB2BSalesReturnSettingDl amazonB2BSalesReturnSettingDl = new AmazonB2BSalesReturnSettingDl(CompanyId);
                // Both lists go to the data layer in one call rather than two separate saves.
                // Callers that later read them must use GetAmazonB2BSalesReturnSettings and
                // GetAmazonB2BSalesReturnGstLedgerSettings separately.
                amazonB2BSalesReturnSettingDl.AddAmazonB2BSalesReturnSettings(amazonSalesReturnSettings,
                    AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // The catch also covers a failure in the data-layer constructor. After logging,
                // throw; keeps the original exception type and stack trace for the caller.
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }


        /// <summary>
        /// Deletes amazonSalesReturn settings b2b.
        /// </summary>
        public void DeleteAmazonB2BSalesReturnSettings()
        {
            try
            {
                IAmazonB2BSalesReturnSettingDl amazonB2BSalesReturnSettingDl = new AmazonB2BSalesReturnSettingDl(CompanyId);
                // No argument narrows the delete, so it reaches whatever the data layer keys on
                // CompanyId.
                amazonB2BSalesReturnSettingDl.DeleteAmazonB2BSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazonSalesReturn settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazonSalesReturn settings b2b.
        /// </summary>
        /// <returns></returns>
        public List<AmazonSettings> GetAmazonB2BSalesReturnSettings()
        {
            try
            {
                IAmazonB2BSalesReturnSettingDl amazonB2BSalesReturnSettingDl = new AmazonB2BSalesReturnSettingDl(CompanyId);
                // The list from the data layer is returned as is, with no copying or filtering in
                // this layer.
                return amazonB2BSalesReturnSettingDl.GetAmazonB2BSalesReturnSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazonSalesReturn gst ledger settings b2b.
        /// </summary>
        /// <returns></returns>
        public List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings()
        {
            try
            {
                IAmazonB2BSalesReturnSettingDl amazonB2BSalesReturnSettingDl = new AmazonB2BSalesReturnSettingDl(CompanyId);
                // Reads the ledger list with its own data-layer object, independent of the
                // settings read above.
                return amazonB2BSalesReturnSettingDl.GetAmazonB2BSalesReturnGstLedgerSettings();
            }
            catch (Exception exception)
            {
                // Logged and rethrown unchanged, so a failed read surfaces to the caller instead
                // of yielding an empty list.
                _logger.Error("Exception while getting amazonSalesReturn gst ledger settings b2b. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
