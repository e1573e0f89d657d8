/*
 * Provides the business-layer entry points for PurchaseWithInventory template field mappings. Each
 * call builds a data-layer object from the company id and, for the mapping operations, the
 * template name stored at construction. It delegates once and returns the data layer's result. On
 * any exception it logs the detail and rethrows, so no failure is hidden from the caller.
 */
using BusinessEntity.PurchaseWithInventoryTemplate;
using LocalDbBusinessLayer.Interface.PurchaseWithInventoryTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate;
using LocalDbDataLayer.PurchaseWithInventoryTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseWithInventoryTemplate
{
    public class PurchaseWithInventoryTemplateFieldMappingBl : IPurchaseWithInventoryTemplateFieldMappingBl 
    {
        /// <summary>
        /// The logger name comes from this class's type, which separates these log lines from those
        /// of the sibling template classes.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// This is null unless the two-argument constructor ran. Add, Delete and Get still hand it
        /// to the data layer.
        /// </summary>
        public string TemplateName { get; }

        public PurchaseWithInventoryTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseWithInventoryTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// The incoming list and userName are forwarded with no validation here, whether empty,
        /// null or holding duplicates.
        /// </summary>
        public void AddPurchaseWithInventoryTemplateFieldMapping(List<PurchaseWithInventoryTemplateFieldMapping> PurchaseWithInventoryTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object per call means nothing is cached between operations on
                // the same instance.
                IPurchaseWithInventoryTemplateFieldMappingDl purchaseWithInventoryTemplateFieldMappingDl = new PurchaseWithInventoryTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseWithInventoryTemplateFieldMappingDl.AddPurchaseWithInventoryTemplateFieldMapping(PurchaseWithInventoryTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding PurchaseWithInventory Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // The bare throw rethrows the same exception with its stack trace intact after
                // logging.
                throw;
            }
        }

        public void DeletePurchaseWithInventoryTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryTemplateFieldMappingDl purchaseWithInventoryTemplateFieldMappingDl = new PurchaseWithInventoryTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseWithInventoryTemplateFieldMappingDl.DeletePurchaseWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting PurchaseWithInventory Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings()
        {
            try
            {
                IPurchaseWithInventoryTemplateFieldMappingDl purchaseWithInventoryTemplateFieldMappingDl = new PurchaseWithInventoryTemplateFieldMappingDl(CompanyId,TemplateName);
                return purchaseWithInventoryTemplateFieldMappingDl.GetPurchaseWithInventoryTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting PurchaseWithInventory Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetPurchaseWithInventoryTemplateNames()
        {
            try
            {
                IPurchaseWithInventoryTemplateFieldMappingDl purchaseWithInventoryTemplateFieldMappingDl = new PurchaseWithInventoryTemplateFieldMappingDl(CompanyId);
                // The data-layer object here was built without a template name, because listing
                // names needs only the company.
                return purchaseWithInventoryTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
