/*
 * Delegates storage of sales template settings and their GST ledger settings to the local-database
 * data layer for one company. Each method creates a new data-layer object from CompanyId alone and
 * makes one call on it. No template name is involved, so every operation is scoped only by the
 * company id given to the constructor. Errors are logged in detail and rethrown.
 */
using BusinessEntity;
using BusinessEntity.SalesTemplate;
using LocalDbBusinessLayer.Interface.SalesTemplate;
using LocalDbDataLayer.Interface.SalesTemplate;
using LocalDbDataLayer.SalesTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesTemplate
{
    public class SalesTemplateSettingBl : ISalesTemplateSettingBl
    {
        #region Fields

        /// <summary>
        /// The logger's name comes from the constructor's declaring type, which is this class,
        /// because field initializers run inside the constructor.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// This is the only constructor, so CompanyId is always set and is the sole key handed to
        /// the data layer.
        /// </summary>
        public SalesTemplateSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The property is getter-only, so the company cannot change after construction.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion Public Properties

        #region Public Methods

        public void AddSalesTemplateSettings(
            List<SalesTemplateSettings> salesTemplateSettingsList,
            List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList,
            string userName)
        {
            try
            {
                // A new data-layer object is created for each call; nothing is kept between calls.
                ISalesTemplateSettingDl salesTemplateSettingDl = new SalesTemplateSettingDl(CompanyId);
                // Both lists and userName go to the data layer together in a single call; this
                // method does not check either list for null or emptiness.
                salesTemplateSettingDl.AddSalesTemplateSettings(
                    salesTemplateSettingsList, salesTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding Sales Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // The exception is rethrown with its original stack after logging.
                throw;
            }
        }
        public void DeleteSalesTemplateSettings()
        {
            try
            {
                ISalesTemplateSettingDl salesTemplateSettingDl = new SalesTemplateSettingDl(CompanyId);
                // No argument narrows this delete; the data layer receives only CompanyId.
                salesTemplateSettingDl.DeleteSalesTemplateSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings()
        {
            try
            {
                ISalesTemplateSettingDl salesTemplateSettingDl = new SalesTemplateSettingDl(CompanyId);
                // The GST ledger settings are read through a separate call from
                // GetSalesTemplateSettings, so a caller needing both makes two calls, each with
                // its own data-layer object.
                return salesTemplateSettingDl.GetSalesTemplateGstLedgerSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting Sales Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesTemplateSettings> GetSalesTemplateSettings()
        {
            try
            {
                ISalesTemplateSettingDl salesTemplateSettingDl = new SalesTemplateSettingDl(CompanyId);
                // Returns the data layer's list without changing it.
                return salesTemplateSettingDl.GetSalesTemplateSettings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion Public Methods
    }
}
