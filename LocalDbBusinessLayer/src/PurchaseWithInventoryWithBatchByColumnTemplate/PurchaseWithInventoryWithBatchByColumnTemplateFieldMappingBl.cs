/*
 * Forwards calls for purchase-with-inventory-with-batch by-column template field mappings to the
 * local-database data layer, for one company and optionally one template name. Each public method
 * builds a new data-layer object from the stored CompanyId, and from TemplateName too except when
 * listing names. It makes a single call on that object and returns its result unchanged. The only
 * state shared between calls is the two read-only properties and the logger. Any exception is
 * logged with full detail and then rethrown to the caller.
 */
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;
using LocalDbBusinessLayer.Interface.PurchaseWithInventoryWithBatchByColumnTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryWithBatchByColumnTemplate;
using LocalDbDataLayer.PurchaseWithInventoryWithBatchByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.PurchaseWithInventoryWithBatchByColumnTemplate
{
    public class PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl : IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// This runs as a field initializer, so GetCurrentMethod yields the constructor and
        /// DeclaringType resolves to this class, which names the log4net logger after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// This overload leaves TemplateName null. That suits
        /// GetPurchaseWithInventoryWithBatchByColumnTemplateNames, which never reads it, but the
        /// add, delete and get-mapping methods would pass that null on to the data layer.
        /// </summary>
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Use this overload before adding, deleting or reading mappings, because those calls hand
        /// both values to the data layer.
        /// </summary>
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The property is getter-only and set only in a constructor, so an instance stays bound to
        /// one company and template for its whole life.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(
            List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object is created on every call, so this class holds no
                // connection or cache of its own.
                IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The list and userName are forwarded untouched. This method does no validation,
                // so an empty or null list reaches the data layer as given.
                salesTemplateFieldMappingDl.AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(purchaseWithInventoryWithBatchByColumnTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding PurchaseWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw rethrows the same exception with its stack trace intact, so the
                // caller still sees the failure after it has been logged.
                throw;
            }
        }
        public void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // Acts on the CompanyId and TemplateName fixed at construction; no parameter lets
                // the caller target a different template.
                salesTemplateFieldMappingDl.DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting PurchaseWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The data layer's list is returned directly, without copying or filtering.
                return salesTemplateFieldMappingDl.GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting PurchaseWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetPurchaseWithInventoryWithBatchByColumnTemplateNames()
        {
            try
            {
                // Only CompanyId is passed here, so the result does not depend on TemplateName and
                // works on an instance made with either constructor.
                IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId);
                return salesTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion Public Methods
    }
}
