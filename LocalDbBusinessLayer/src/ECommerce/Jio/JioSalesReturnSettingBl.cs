/*
 * Manages sales-return settings for one company, which come in two parts: JioSalesReturnSettings
 * rows and JioSalesReturnGstLedgerSettings rows. A single AddJioSalesReturnSettings call writes
 * both lists to JioSalesReturnSettingDl, while reading them back takes two separate methods, one
 * per list. Delete takes no arguments. Each method creates its own data-layer instance with the
 * stored CompanyId, and logs and then rethrows any exception.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.ECommerce.Jio;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
namespace LocalDbBusinessLayer.ECommerce.Jio
{
    public class JioSalesReturnSettingBl : IJioSalesReturnSettingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioSalesReturnSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// Both lists and the user name go to the data layer in one call. Nothing here checks them
        /// for null, emptiness or consistency with each other.
        /// </summary>
        public void AddJioSalesReturnSettings(List<JioSalesReturnSettings> JioSalesReturnSettings, List<JioSalesReturnGstLedgerSettings> JioGstLedgerSettings, string userName)
        {
            try
            {
                IJioSalesReturnSettingDl JioSettingDl = new JioSalesReturnSettingDl( CompanyId);
                JioSettingDl.AddJioSalesReturnSettings(JioSalesReturnSettings, JioGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio sales return setting . " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace for whoever called this method.
                throw;
            }
        }
        public void DeleteJioSalesReturnSettings()
        {
            try
            {
                IJioSalesReturnSettingDl JioSettingDl = new JioSalesReturnSettingDl(CompanyId);
                JioSettingDl.DeleteJioSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio sales return settings . " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads only the settings list. The GST ledger rows stored by the same add call come from
        /// GetJioSalesReturnGstLedgerSettings.
        /// </summary>
        public List<JioSalesReturnSettings> GetJioSalesReturnSettings()
        {
            try
            {
                IJioSalesReturnSettingDl JioSettingDl = new JioSalesReturnSettingDl( CompanyId);
                return JioSettingDl.GetJioSalesReturnSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio settings . " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A separate data-layer instance is created for this read, so the two Get methods make
        /// separate requests to the data layer.
        /// </summary>
        public List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings()
        {
            try
            {
                IJioSalesReturnSettingDl JioSettingDl = new JioSalesReturnSettingDl(CompanyId);
                return JioSettingDl.GetJioSalesReturnGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio sales return gst ledger settings . " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
