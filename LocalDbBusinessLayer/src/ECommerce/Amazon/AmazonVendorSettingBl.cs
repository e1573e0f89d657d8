/*
 * Forwards Amazon vendor settings for one company to AmazonVendorSettingDl. The add method passes
 * the settings list and the GST ledger settings list together in one call. Two separate get
 * methods read them back. Each method builds a new data-layer object from CompanyId, so only that
 * id and the logger are shared between calls. Every exception is logged with a message naming the
 * operation and then rethrown unchanged.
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
    public class AmazonVendorSettingBl : IAmazonVendorSettingBl
    {
        /// <summary>
        /// Passed to each data-layer object, so one instance reads and writes only one company's
        /// vendor settings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType resolves to this class, naming the log4net logger after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonVendorSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }


        /// <summary>
        /// Adds amazon vendor settings.
        /// </summary>
        /// <param name="amazonSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonVendorSettings(List<AmazonSettings> amazonSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                IAmazonVendorSettingDl amazonVendorSettingDl = new AmazonVendorSettingDl(CompanyId);
                // Both lists go to the data layer in one call; callers read them back through two
                // separate getters.
                amazonVendorSettingDl.AddAmazonVendorSettings(amazonSettings, AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // The catch also covers the data-layer constructor; throw; rethrows the same
                // exception after logging.
                _logger.Error("Exception while adding amazon setting Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon vendor settings.
        /// </summary>
        public void DeleteAmazonVendorSettings()
        {
            try
            {
                IAmazonVendorSettingDl amazonVendorSettingDl = new AmazonVendorSettingDl(CompanyId);
                // No filter is passed, so the delete reaches whatever the data layer scopes by
                // CompanyId.
                amazonVendorSettingDl.DeleteAmazonVendorSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon settings Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon vendor settings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonSettings> GetAmazonVendorSettings()
        {
            try
            {
                IAmazonVendorSettingDl amazonVendorSettingDl = new AmazonVendorSettingDl(CompanyId);
                // The list comes back exactly as the data layer returns it.
                return amazonVendorSettingDl.GetAmazonVendorSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon settings Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon gst ledger settings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings()
        {
            try
            {
                IAmazonVendorSettingDl amazonVendorSettingDl = new AmazonVendorSettingDl(CompanyId);
                // Uses its own data-layer object, independent of the settings read above.
                return amazonVendorSettingDl.GetAmazonVendorGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon gst ledger settings Vendor. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
