/*
 * Delegates sales-with-inventory template settings and GST ledger settings to the local-database
 * data layer, keyed only by a company id. Each call creates its own data-layer object from
 * CompanyId and forwards a single request to it. Adding sends the settings list and the GST ledger
 * list together in one call. Reading them takes two separate calls. Errors are logged with full
 * detail and rethrown to the caller.
 */
using BusinessEntity;
using BusinessEntity.SalesWithInventoryTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryTemplate;
using LocalDbDataLayer.SalesWithInventoryTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryTemplate
{
    public class SalesWithInventoryTemplateSettingBl : ISalesWithInventoryTemplateSettingBl
    {
        #region Fields

        /// <summary>
        /// Because the initializer runs in the constructor, DeclaringType gives this class, which
        /// names the logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The sole constructor, so CompanyId is always present and is the only scope passed to the
        /// data layer.
        /// </summary>
        public SalesWithInventoryTemplateSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The property is getter-only, so every operation on an instance uses the same company.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion Public Properties

        #region Public Methods

        public void AddSalesWithInventoryTemplateSettings(
            List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList,
            List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList,
            string userName)
        {
            try
            {
                // A fresh data-layer object per call means this class holds no connection or
                // cached data.
                ISalesWithInventoryTemplateSettingDl salesWithInventoryTemplateSettingDl = new SalesWithInventoryTemplateSettingDl(CompanyId);
                // The settings list, GST ledger list and userName are forwarded together in one
                // call, unchecked, so null or empty lists reach the data layer as given.
                salesWithInventoryTemplateSettingDl.AddSalesWithInventoryTemplateSettings(
                    SalesWithInventoryTemplateSettingsList, SalesWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventory Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw rethrows the original exception after logging, keeping its stack
                // trace.
                throw;
            }
        }
        public void DeleteSalesWithInventoryTemplateSettings()
        {
            try
            {
                ISalesWithInventoryTemplateSettingDl salesWithInventoryTemplateSettingDl = new SalesWithInventoryTemplateSettingDl(CompanyId);
                // The data layer receives only CompanyId; nothing further narrows what is deleted.
                salesWithInventoryTemplateSettingDl.DeleteSalesWithInventoryTemplateSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                ISalesWithInventoryTemplateSettingDl salesWithInventoryTemplateSettingDl = new SalesWithInventoryTemplateSettingDl(CompanyId);
                // Reading GST ledger settings is separate from
                // GetSalesWithInventoryTemplateSettings, and each call makes its own data-layer
                // object.
                return salesWithInventoryTemplateSettingDl.GetSalesWithInventoryTemplateGstLedgerSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventory Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings()
        {
            try
            {
                ISalesWithInventoryTemplateSettingDl salesWithInventoryTemplateSettingDl = new SalesWithInventoryTemplateSettingDl(CompanyId);
                // The list from the data layer is returned as is.
                return salesWithInventoryTemplateSettingDl.GetSalesWithInventoryTemplateSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion Public Methods
    }
}
