/*
 * Writes and reads Shopify B2C settings for one company through ShopifyB2CSettingDl. There are two
 * kinds of data: general settings and GST ledger settings. Both lists are saved in one add call,
 * then read back separately. Each method creates a data-layer object from CompanyId and
 * IsSalesReturn, so an instance only touches one of the two setting sets. Any failure is logged
 * and then rethrown.
 */
using BusinessEntity.ECommerce.Shopify;
using LocalDbBusinessLayer.Interface.ECommerce.Shopify;
using LocalDbDataLayer.ECommerce.Shopify;
using LocalDbDataLayer.Interface.ECommerce.Shopify;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Shopify
{
    public class ShopifyB2CSettingBl : IShopifyB2CSettingBl
    {
        /// <summary>
        /// Set at construction and sent with IsSalesReturn to every data-layer object, keeping all
        /// work within this company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Initialised as the constructor runs, so DeclaringType resolves to this class for
        /// logging.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Whether this instance keeps the sales return import's settings rather than the sales import's.</summary>
        public bool IsSalesReturn { get; }

        /// <summary>
        /// Passing only a company leaves isSalesReturn false, so the instance works on the sales
        /// settings.
        /// </summary>
        public ShopifyB2CSettingBl(Guid companyId, bool isSalesReturn = false)
        {
            CompanyId = companyId;
            IsSalesReturn = isSalesReturn;
        }

        /// <summary>
        /// Both lists and the user name are forwarded in a single call. Nothing is checked here, so
        /// any rule linking the two lists belongs to the data layer.
        /// </summary>
        public void AddShopifyB2CSettings(List<ShopifySettings> ShopifySettings, List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettings, string userName)
        {
            try
            {
                IShopifyB2CSettingDl dl = new ShopifyB2CSettingDl(CompanyId, IsSalesReturn);
                dl.AddShopifyB2CSettings(ShopifySettings, ShopifyGstLedgerSettings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding Shopify setting B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // A bare throw keeps the stack trace of the original error after it is logged.
                throw;
            }
        }

        public void DeleteShopifyB2CSettings()
        {
            try
            {
                IShopifyB2CSettingDl dl = new ShopifyB2CSettingDl(CompanyId, IsSalesReturn);
                dl.DeleteShopifyB2CSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting Shopify settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns general settings for the set chosen by IsSalesReturn. The ledger part saved with
        /// them comes from GetShopifyB2CGstLedgerSettings.
        /// </summary>
        public List<ShopifySettings> GetShopifyB2CSettings()
        {
            try
            {
                IShopifyB2CSettingDl dl = new ShopifyB2CSettingDl(CompanyId, IsSalesReturn);
                return dl.GetShopifyB2CSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Shopify settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Builds its own data-layer object with the same company and flag, so it can be called
        /// without first calling GetShopifyB2CSettings.
        /// </summary>
        public List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings()
        {
            try
            {
                IShopifyB2CSettingDl dl = new ShopifyB2CSettingDl(CompanyId, IsSalesReturn);
                return dl.GetShopifyB2CGstLedgerSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Shopify gst ledger settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
