/*
 * Manages field mappings of sales-with-inventory-with-batch templates, scoped to a company and,
 * for most operations, to a named template. Add, delete and get each build a new
 * SalesWithInventoryWithBatchTemplateFieldMappingDl from CompanyId and TemplateName. The
 * template-names query builds one from CompanyId alone. An instance made with the single-argument
 * constructor therefore has a null TemplateName, which the mapping methods pass through as is.
 * Every method logs any exception with full detail and rethrows it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryWithBatchTemplate;
using LocalDbDataLayer.SalesWithInventoryWithBatchTemplate;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryWithBatchTemplate
{
    public class SalesWithInventoryWithBatchTemplateFieldMappingBl : ISalesWithInventoryWithBatchTemplateFieldMappingBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        /// <summary>
        /// CompanyId and TemplateName are set only in the constructors and never change afterwards.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Leaves TemplateName null; GetSalesWithInventoryWithBatchTemplateNames is the one method
        /// that does not use it.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Binds the object to one template name, which is passed to the data layer for add, delete
        /// and get.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion

        #region Public Method(s)

        public void AddSalesWithInventoryWithBatchTemplateFieldMapping(List<SalesWithInventoryWithBatchTemplateFieldMapping> salesWithInventoryWithBatchTemplateFieldMappings, string userName)
        {
            try
            {
                // The template name goes into the data layer together with the company ID; this
                // class does not check either one for null or empty.
                var salesWithInventoryTemplateFieldMappingDl = new SalesWithInventoryWithBatchTemplateFieldMappingDl(CompanyId, TemplateName);
                salesWithInventoryTemplateFieldMappingDl.AddSalesWithInventoryWithBatchTemplateFieldMapping(salesWithInventoryWithBatchTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding SalesWithInventoryWithBatch Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DeleteSalesWithInventoryWithBatchTemplateFieldMappings()
        {
            try
            {
                // Takes no argument, so the rows removed are determined by the CompanyId and
                // TemplateName given to the data layer.
                var salesWithInventoryWithBatchTemplateFieldMappingDl = new SalesWithInventoryWithBatchTemplateFieldMappingDl(CompanyId, TemplateName);
                salesWithInventoryWithBatchTemplateFieldMappingDl.DeleteSalesWithInventoryWithBatchTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting SalesWithInventoryWithBatch Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings()
        {
            try
            {
                var salesWithInventoryWithBatchTemplateFieldMappingDl = new SalesWithInventoryWithBatchTemplateFieldMappingDl(CompanyId, TemplateName);
                return salesWithInventoryWithBatchTemplateFieldMappingDl.GetSalesWithInventoryWithBatchTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatch Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<string> GetSalesWithInventoryWithBatchTemplateNames()
        {
            try
            {
                // Uses the company-only data-layer constructor, so the result does not depend on
                // TemplateName or on which constructor built this instance.
                var salesWithInventoryWithBatchTemplateFieldMappingDl = new SalesWithInventoryWithBatchTemplateFieldMappingDl(CompanyId);
                return salesWithInventoryWithBatchTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception ex)
            {
                // This message names template names rather than field mappings, which tells this
                // failure apart from the others in the log.
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
