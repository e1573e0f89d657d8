/*
 * Stores and reads sales-with-inventory-with-batch template settings for one company through
 * SalesWithInventoryWithBatchTemplateSettingDl. Settings come in two lists, general template
 * settings and GST ledger settings. Both are added together in one call but read back through two
 * separate getters. Delete takes no arguments and relies on the company scope alone. Each method
 * builds a new data-layer object from CompanyId and logs, then rethrows, any exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryWithBatchTemplate;
using LocalDbDataLayer.SalesWithInventoryWithBatchTemplate;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryWithBatchTemplate
{
    public class SalesWithInventoryWithBatchTemplateSettingBl : ISalesWithInventoryWithBatchTemplateSettingBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// Set once by the constructor; it is the only value passed to the data layer's
        /// constructor.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        #region Constructor(s)

        public SalesWithInventoryWithBatchTemplateSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion

        #region Public Method(s)

        /// <summary>
        /// Both lists and the user name are forwarded in one call, which leaves any combining or
        /// ordering of the two writes to the data layer.
        /// </summary>
        public void AddSalesWithInventoryWithBatchTemplateSettings(List<SalesWithInventoryWithBatchTemplateSettings> salesWithInventoryWithBatchTemplateSettingsList, List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                var salesWithInventoryTemplateSettingDl = new SalesWithInventoryWithBatchTemplateSettingDl(CompanyId);
                salesWithInventoryTemplateSettingDl.AddSalesWithInventoryWithBatchTemplateSettings(salesWithInventoryWithBatchTemplateSettingsList, SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding SalesWithInventoryWithBatch Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the company's settings as the data layer defines them; there is no per-template
        /// or per-list filter here.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                var salesWithInventoryTemplateSettingDl = new SalesWithInventoryWithBatchTemplateSettingDl(CompanyId);
                salesWithInventoryTemplateSettingDl.DeleteSalesWithInventoryWithBatchTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting SalesWithInventoryWithBatch template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads only the GST ledger list; the general settings come from
        /// GetSalesWithInventoryWithBatchTemplateSettings.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings()
        {
            try
            {
                var salesWithInventoryWithBatchTemplateSettingDl = new SalesWithInventoryWithBatchTemplateSettingDl(CompanyId);
                // Returns the data layer's list without copying it here.
                return salesWithInventoryWithBatchTemplateSettingDl.GetSalesWithInventoryWithBatchTemplateGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatch Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the general settings list, the counterpart of the GST ledger getter above.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                var salesWithInventoryWithBatchTemplateSettingDl = new SalesWithInventoryWithBatchTemplateSettingDl(CompanyId);
                return salesWithInventoryWithBatchTemplateSettingDl.GetSalesWithInventoryWithBatchTemplateSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatch template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown unchanged, so the caller sees the data layer's original exception.
                throw;
            }
        }

        #endregion
    }
}
