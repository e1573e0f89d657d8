/*
 * Forwards Purchase template setting calls to the local-database data layer. These calls are keyed
 * only by company id, with no template name. Adding takes the general settings and the GST ledger
 * settings together. Reading fetches each set through its own call, and every failure is logged
 * and rethrown.
 */
using BusinessEntity.PurchaseTemplate;
using LocalDbBusinessLayer.Interface.PurchaseTemplate;
using LocalDbDataLayer.Interface.PurchaseTemplate;
using System;
using System.Collections.Generic;
using Utility;
using LocalDbDataLayer.PurchaseTemplate;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseTemplate
{
    public class PurchaseTemplateSettingBl : IPurchaseTemplateSettingBl 
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is the only state the class holds. It is passed to a new data-layer object on each
        /// call.
        /// </summary>
        public Guid CompanyId { get; }

        public PurchaseTemplateSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Both lists go to the data layer together in a single call. Neither list, nor userName,
        /// is checked here.
        /// </summary>
        public void AddPurchaseTemplateSettings(List<PurchaseTemplateSettings> purchaseTemplateSettingsList, List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // Building the data-layer object inside the try block means its construction
                // errors are logged too.
                IPurchaseTemplateSettingDl purchaseTemplateSettingDl = new PurchaseTemplateSettingDl(CompanyId);
                purchaseTemplateSettingDl.AddPurchaseTemplateSettings(purchaseTemplateSettingsList, purchaseTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding Purchase Template setting. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public void DeletePurchaseTemplateSettings()
        {
            try
            {
                IPurchaseTemplateSettingDl purchaseTemplateSettingDl = new PurchaseTemplateSettingDl(CompanyId);
                purchaseTemplateSettingDl.DeletePurchaseTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting purchase template settings. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// GST ledger settings are read separately from the general settings. A caller needing both
        /// makes two calls, each with its own data-layer object.
        /// </summary>
        public List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings()
        {
            try
            {
                IPurchaseTemplateSettingDl purchaseTemplateSettingDl = new PurchaseTemplateSettingDl(CompanyId);
                return purchaseTemplateSettingDl.GetPurchaseTemplateGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Purchase Template gst ledger settings b2b. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<PurchaseTemplateSettings> GetPurchaseTemplateSettings()
        {
            try
            {
                IPurchaseTemplateSettingDl purchaseTemplateSettingDl = new PurchaseTemplateSettingDl(CompanyId);
                return purchaseTemplateSettingDl.GetPurchaseTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting purchase template settings. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
