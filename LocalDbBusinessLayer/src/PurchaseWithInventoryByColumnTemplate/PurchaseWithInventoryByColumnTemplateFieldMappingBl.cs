/*
 * Delegates PurchaseWithInventoryByColumn template field-mapping work to the local-database data
 * layer. The company id, and the template name if given, are fixed when the object is built. Every
 * method makes a new data-layer object from them, performs one call, and returns the result
 * unchanged. Exceptions are logged with their full detail and rethrown, so an error reaches the
 * caller after it is recorded.
 */
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.Interface.PurchaseWithInventoryByColumnTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryByColumnTemplate;
using LocalDbDataLayer.PurchaseWithInventoryByColumnTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseWithInventoryByColumnTemplate
{
    public class PurchaseWithInventoryByColumnTemplateFieldMappingBl : IPurchaseWithInventoryByColumnTemplateFieldMappingBl 
    {
        /// <summary>
        /// A log4net logger named for this class, created per instance and used only when an
        /// operation throws.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// The one-argument constructor leaves this null. The per-template methods pass that null
        /// on as they are given it, so build with a template name before adding, deleting or
        /// reading mappings.
        /// </summary>
        public string TemplateName { get; }

        public PurchaseWithInventoryByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseWithInventoryByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// This method checks neither the mappings list nor userName. Both are passed to the data
        /// layer exactly as received.
        /// </summary>
        public void AddPurchaseWithInventoryByColumnTemplateFieldMapping(List<PurchaseWithInventoryByColumnTemplateFieldMapping> purchaseWithInventoryByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // Because the data-layer object is created per call, two calls on the same
                // instance share nothing except CompanyId and TemplateName.
                IPurchaseWithInventoryByColumnTemplateFieldMappingDl purchaseWithInventoryByColumnTemplateFieldMappingDl = new PurchaseWithInventoryByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseWithInventoryByColumnTemplateFieldMappingDl.AddPurchaseWithInventoryByColumnTemplateFieldMapping(purchaseWithInventoryByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding PurchaseWithInventoryByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw preserves the original exception type and stack trace.
                throw;
            }
        }

        /// <summary>
        /// With no arguments, what this deletes depends only on the values this object was
        /// constructed with.
        /// </summary>
        public void DeletePurchaseWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryByColumnTemplateFieldMappingDl purchaseWithInventoryByColumnTemplateFieldMappingDl = new PurchaseWithInventoryByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseWithInventoryByColumnTemplateFieldMappingDl.DeletePurchaseWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting PurchaseWithInventoryByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryByColumnTemplateFieldMappingDl purchaseWithInventoryByColumnTemplateFieldMappingDl = new PurchaseWithInventoryByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                return purchaseWithInventoryByColumnTemplateFieldMappingDl.GetPurchaseWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting PurchaseWithInventoryByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetPurchaseWithInventoryByColumnTemplateNames()
        {
            try
            {
                // Only the company id is passed here, since template names are not tied to one
                // template.
                IPurchaseWithInventoryByColumnTemplateFieldMappingDl purchaseWithInventoryByColumnTemplateFieldMappingDl = new PurchaseWithInventoryByColumnTemplateFieldMappingDl(CompanyId);
                return purchaseWithInventoryByColumnTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
