/*
 * Handles Shopify B2C field mappings for one company by delegating to ShopifyB2CFieldMappingDl.
 * Each data-layer object receives both CompanyId and IsSalesReturn, which keeps an instance tied
 * to a single mapping set. Each of the three methods creates its own data-layer object for one
 * call. If that call fails, the method logs the detail through ExceptionUtility and rethrows.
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
    public class ShopifyB2CFieldMappingBl : IShopifyB2CFieldMappingBl
    {
        /// <summary>
        /// Assigned in the constructor and never changed. It is paired with IsSalesReturn when
        /// scoping data-layer objects.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// The initializer runs within the constructor, so DeclaringType gives this class as the
        /// logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Whether this instance keeps the sales return import's field mappings rather than the sales import's.</summary>
        public bool IsSalesReturn { get; }

        /// <summary>
        /// When isSalesReturn is omitted it is false, so the instance targets the sales mappings.
        /// </summary>
        public ShopifyB2CFieldMappingBl(Guid companyId, bool isSalesReturn = false)
        {
            CompanyId = companyId;
            IsSalesReturn = isSalesReturn;
        }

        /// <summary>
        /// The caller's list and user name go straight to the data layer along with IsSalesReturn,
        /// with no validation in this layer.
        /// </summary>
        public void AddShopifyB2CFieldMapping(List<ShopifyFieldMapping> ShopifyFieldMappings, string userName)
        {
            try
            {
                IShopifyB2CFieldMappingDl dl = new ShopifyB2CFieldMappingDl(CompanyId, IsSalesReturn);
                dl.AddShopifyB2CFieldMapping(ShopifyFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding Shopify field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // After logging, the bare throw preserves the original exception and stack trace.
                throw;
            }
        }

        public void DeleteShopifyB2CFieldMappings()
        {
            try
            {
                IShopifyB2CFieldMappingDl dl = new ShopifyB2CFieldMappingDl(CompanyId, IsSalesReturn);
                dl.DeleteShopifyB2CFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting Shopify field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Reads only the set selected by IsSalesReturn. Nothing is cached, and a new data-layer
        /// object answers each call.
        /// </summary>
        public List<ShopifyFieldMapping> GetShopifyB2CFieldMappings()
        {
            try
            {
                IShopifyB2CFieldMappingDl dl = new ShopifyB2CFieldMappingDl(CompanyId, IsSalesReturn);
                return dl.GetShopifyB2CFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Shopify field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
