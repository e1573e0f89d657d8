/*
 * Routes sales-with-inventory by-column template field mapping operations to the local-database
 * data layer for one company and template. Each method builds a new data-layer object with
 * CompanyId and TemplateName, except the name listing, which uses CompanyId only. It makes one
 * call on that object and returns what comes back. No other state is shared between methods apart
 * from the read-only properties and the logger. Exceptions are logged with ExceptionUtility detail
 * and rethrown to the caller.
 */
using BusinessEntity.SalesWithInventoryByColumnTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryByColumnTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryByColumnTemplate;
using LocalDbDataLayer.SalesWithInventoryByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryByColumnTemplate
{
    public class SalesWithInventoryByColumnTemplateFieldMappingBl : ISalesWithInventoryByColumnTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// Initialized per instance; GetCurrentMethod inside a field initializer refers to the
        /// constructor, so the logger takes this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Leaves TemplateName null, which serves GetSalesWithInventoryByColumnTemplateNames; the
        /// mapping methods would forward the null.
        /// </summary>
        public SalesWithInventoryByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// This overload is required for meaningful add, delete and read of mappings, since those
        /// calls hand the template name to the data layer.
        /// </summary>
        public SalesWithInventoryByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Both properties are assigned only in constructors, so an instance is tied to one company
        /// and template.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddSalesWithInventoryByColumnTemplateFieldMapping(
            List<SalesWithInventoryByColumnTemplateFieldMapping> salesWithInventoryByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // The data-layer object is created anew each time; this class owns no long-lived
                // connection.
                ISalesWithInventoryByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The mapping list and userName are forwarded without checks, so null or empty
                // input reaches the data layer unchanged.
                salesTemplateFieldMappingDl.AddSalesWithInventoryByColumnTemplateFieldMapping(salesWithInventoryByColumnTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventoryByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw preserves the exception and its stack trace after logging, so
                // callers still see the failure.
                throw;
            }
        }
        public void DeleteSalesWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The delete takes its scope solely from the CompanyId and TemplateName stored at
                // construction.
                salesTemplateFieldMappingDl.DeleteSalesWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesWithInventoryByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The data layer's list is returned directly, with no copy or filter.
                return salesTemplateFieldMappingDl.GetSalesWithInventoryByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventoryByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetSalesWithInventoryByColumnTemplateNames()
        {
            try
            {
                // No template name is passed, so the result is independent of TemplateName and
                // valid on either constructor's instance.
                ISalesWithInventoryByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryByColumnTemplateFieldMappingDl(CompanyId);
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
