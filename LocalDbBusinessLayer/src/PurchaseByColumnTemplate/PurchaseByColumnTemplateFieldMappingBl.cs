/*
 * Wraps the data-layer calls for PurchaseByColumn template field mappings in a thin business
 * layer. An instance carries a company id and, when given, a template name. Each method creates a
 * fresh data-layer object from those values, forwards one call, and returns what comes back.
 * Failures are logged with full exception detail and then rethrown, so no method here swallows an
 * error.
 */
using BusinessEntity.PurchaseByColumnTemplate;
using LocalDbBusinessLayer.Interface.PurchaseByColumnTemplate;
using LocalDbDataLayer.Interface.PurchaseByColumnTemplate;
using LocalDbDataLayer.PurchaseTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.PurchaseByColumnTemplate
{
    public class PurchaseByColumnTemplateFieldMappingBl : IPurchaseByColumnTemplateFieldMappingBl 
    {
        /// <summary>
        /// This is a per-instance log4net logger keyed to this class's type, used only in the catch
        /// blocks.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// This is null when the one-argument constructor is used. Add, Delete and Get pass it on
        /// regardless, so use the two-argument constructor for per-template work.
        /// </summary>
        public string TemplateName { get; }

        public PurchaseByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// The mappings and userName are passed straight through with no check on count, nulls or
        /// duplicates.
        /// </summary>
        public void AddPurchaseByColumnTemplateFieldMapping(List<PurchaseByColumnTemplateFieldMapping> purchaseByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // Creating the data-layer object inside the try block means a failure in its
                // constructor is also logged and rethrown.
                IPurchaseByColumnTemplateFieldMappingDl purchaseByColumnTemplateFieldMappingDl = new PurchaseByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseByColumnTemplateFieldMappingDl.AddPurchaseByColumnTemplateFieldMapping(purchaseByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding PurchaseByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // The bare throw keeps the original stack trace intact.
                throw;
            }
        }

        public void DeletePurchaseByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingDl purchaseByColumnTemplateFieldMappingDl = new PurchaseByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                purchaseByColumnTemplateFieldMappingDl.DeletePurchaseByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting PurchaseByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<PurchaseByColumnTemplateFieldMapping> GetPurchaseByColumnTemplateFieldMappings()
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingDl purchaseByColumnTemplateFieldMappingDl = new PurchaseByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                return purchaseByColumnTemplateFieldMappingDl.GetPurchaseByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting PurchaseByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetPurchaseByColumnTemplateNames()
        {
            try
            {
                IPurchaseByColumnTemplateFieldMappingDl purchaseByColumnTemplateFieldMappingDl = new PurchaseByColumnTemplateFieldMappingDl(CompanyId);
                // This takes only the company id, because listing names does not depend on a
                // template.
                return purchaseByColumnTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
