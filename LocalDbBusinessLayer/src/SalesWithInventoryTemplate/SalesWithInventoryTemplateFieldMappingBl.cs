/*
 * Sends sales-with-inventory template field mapping work to the local-database data layer for a
 * given company and template name. Each public method creates its own data-layer object and makes
 * one call on it. Mapping calls pass both CompanyId and TemplateName, while the name listing
 * passes only CompanyId. The data layer's results are returned as they come. Any exception is
 * logged with its full detail and then rethrown, so callers still receive the failure.
 */
using BusinessEntity.SalesWithInventoryTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryTemplate;
using LocalDbDataLayer.SalesWithInventoryTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryTemplate
{
    public class SalesWithInventoryTemplateFieldMappingBl : ISalesWithInventoryTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// The field initializer runs inside the constructor, so DeclaringType yields this class
        /// and the log4net logger is named for it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// TemplateName is left null; only GetSalesWithInventoryTemplateNames is independent of it.
        /// </summary>
        public SalesWithInventoryTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Sets both keys, which the add, delete and get-mapping methods pass to the data layer.
        /// </summary>
        public SalesWithInventoryTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// These values never change after construction; a different template needs a new instance.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddSalesWithInventoryTemplateFieldMapping(
            List<SalesWithInventoryTemplateFieldMapping> SalesWithInventoryTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object is built on every call instead of being held in a field,
                // so calls share nothing through it.
                ISalesWithInventoryTemplateFieldMappingDl salesWithInventoryTemplateFieldMappingDl = new SalesWithInventoryTemplateFieldMappingDl(CompanyId, TemplateName);
                // The list and userName pass through untouched; there is no null, empty or
                // duplicate check at this level.
                salesWithInventoryTemplateFieldMappingDl.AddSalesWithInventoryTemplateFieldMapping(SalesWithInventoryTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventory Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // Rethrowing with a bare throw keeps the original stack trace after the error is
                // logged.
                throw;
            }
        }
        public void DeleteSalesWithInventoryTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryTemplateFieldMappingDl salesWithInventoryTemplateFieldMappingDl = new SalesWithInventoryTemplateFieldMappingDl(CompanyId, TemplateName);
                // Targets exactly the mappings for the stored company and template; the method has
                // no parameters to change that.
                salesWithInventoryTemplateFieldMappingDl.DeleteSalesWithInventoryTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesWithInventory Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryTemplateFieldMappingDl salesWithInventoryTemplateFieldMappingDl = new SalesWithInventoryTemplateFieldMappingDl(CompanyId, TemplateName);
                // Returns the data layer's list directly.
                return salesWithInventoryTemplateFieldMappingDl.GetSalesWithInventoryTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventory Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetSalesWithInventoryTemplateNames()
        {
            try
            {
                ISalesWithInventoryTemplateFieldMappingDl salesWithInventoryTemplateFieldMappingDl = new SalesWithInventoryTemplateFieldMappingDl(CompanyId);
                // Built from CompanyId alone, so the listing ignores TemplateName.
                return salesWithInventoryTemplateFieldMappingDl.GetTemplateNames();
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
