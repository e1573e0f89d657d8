/*
 * Acts as the business-layer front for Purchase template field mappings in the local database.
 * Every method follows one pattern: it builds a data-layer object from the stored company id and
 * template name, delegates one operation, and logs then rethrows any exception. Between calls, the
 * instance keeps only those two read-only values.
 */
using BusinessEntity.PurchaseTemplate;
using LocalDbBusinessLayer.Interface.PurchaseTemplate;
using LocalDbDataLayer.Interface.PurchaseTemplate;
using LocalDbDataLayer.PurchaseTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseTemplate
{
    public class PurchaseTemplateFieldMappingBl : IPurchaseTemplateFieldMappingBl 
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// This is left null by the company-only constructor, and the mapping methods forward it
        /// unchanged.
        /// </summary>
        public string TemplateName { get; }

        public PurchaseTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        public void AddPurchaseTemplateFieldMapping(List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName)
        {
            try
            {
                // A fresh data-layer object is built for each call, so no connection or state is
                // held between operations.
                IPurchaseTemplateFieldMappingDl purchaseTemplateFieldMappingDl = new PurchaseTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseTemplateFieldMappingDl.AddPurchaseTemplateFieldMapping(purchaseTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding Purchase Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // Logging first and then using a bare throw records the detail while the caller
                // still gets the original exception.
                throw;
            }
        }

        /// <summary>
        /// The scope of this delete comes entirely from the company id and template name given at
        /// construction.
        /// </summary>
        public void DeletePurchaseTemplateFieldMappings()
        {
            try
            {
                IPurchaseTemplateFieldMappingDl purchaseTemplateFieldMappingDl = new PurchaseTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseTemplateFieldMappingDl.DeletePurchaseTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting Purchase Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings()
        {
            try
            {
                IPurchaseTemplateFieldMappingDl purchaseTemplateFieldMappingDl = new PurchaseTemplateFieldMappingDl(CompanyId,TemplateName);
                return purchaseTemplateFieldMappingDl.GetPurchaseTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Purchase Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetPurchaseTemplateNames()
        {
            try
            {
                // Template names are looked up by company id alone, so an instance from either
                // constructor can call this.
                IPurchaseTemplateFieldMappingDl purchaseTemplateFieldMappingDl = new PurchaseTemplateFieldMappingDl(CompanyId);
                return purchaseTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
