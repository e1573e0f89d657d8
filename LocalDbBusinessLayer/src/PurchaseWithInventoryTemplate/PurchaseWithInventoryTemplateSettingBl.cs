/*
 * Forwards PurchaseWithInventory template setting calls to the local-database data layer, keyed
 * only by company id. Adding sends the general settings list and the GST ledger settings list
 * together in one call. Each read goes through its own call and returns one of the two sets.
 * Failures are logged with full detail and rethrown.
 */
using BusinessEntity.PurchaseWithInventoryTemplate;
using LocalDbBusinessLayer.Interface.PurchaseWithInventoryTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate;
using System;
using System.Collections.Generic;
using Utility;
using LocalDbDataLayer.PurchaseWithInventoryTemplate;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseWithInventoryTemplate
{
    public class PurchaseWithInventoryTemplateSettingBl : IPurchaseWithInventoryTemplateSettingBl 
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is the only state here. It is copied into a new data-layer object for every
        /// operation.
        /// </summary>
        public Guid CompanyId { get; }

        public PurchaseWithInventoryTemplateSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The two lists travel together into one data-layer call. This method checks neither list
        /// nor userName.
        /// </summary>
        public void AddPurchaseWithInventoryTemplateSettings(List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList, List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // Constructing the data-layer object inside the try block means errors from
                // construction are logged as well.
                IPurchaseWithInventoryTemplateSettingDl purchaseWithInventoryTemplateSettingDl = new PurchaseWithInventoryTemplateSettingDl(CompanyId);
                purchaseWithInventoryTemplateSettingDl.AddPurchaseWithInventoryTemplateSettings(PurchaseWithInventoryTemplateSettingsList, PurchaseWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding PurchaseWithInventory Template setting. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw keeps the caller's view of the original exception unchanged.
                throw;
            }
        }

        public void DeletePurchaseWithInventoryTemplateSettings()
        {
            try
            {
                IPurchaseWithInventoryTemplateSettingDl purchaseWithInventoryTemplateSettingDl = new PurchaseWithInventoryTemplateSettingDl(CompanyId);
                purchaseWithInventoryTemplateSettingDl.DeletePurchaseWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting PurchaseWithInventory template settings. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// GST ledger settings come back from a separate call, so a caller needing both sets calls
        /// this and the method below.
        /// </summary>
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                IPurchaseWithInventoryTemplateSettingDl purchaseWithInventoryTemplateSettingDl = new PurchaseWithInventoryTemplateSettingDl(CompanyId);
                return purchaseWithInventoryTemplateSettingDl.GetPurchaseWithInventoryTemplateGstLedgerSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting PurchaseWithInventory Template gst ledger settings b2b. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the general settings through a new data-layer object, independent of any earlier
        /// GST ledger read.
        /// </summary>
        public List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings()
        {
            try
            {
                IPurchaseWithInventoryTemplateSettingDl purchaseWithInventoryTemplateSettingDl = new PurchaseWithInventoryTemplateSettingDl(CompanyId);
                return purchaseWithInventoryTemplateSettingDl.GetPurchaseWithInventoryTemplateSettings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting PurchaseWithInventory template settings. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
