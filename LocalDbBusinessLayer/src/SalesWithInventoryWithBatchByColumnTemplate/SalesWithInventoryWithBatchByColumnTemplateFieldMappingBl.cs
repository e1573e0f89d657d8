/*
 * Forwards sales-with-inventory-with-batch by-column template field mapping operations to the
 * local-database data layer for one company and, except when listing names, one template. Each
 * method makes a new data-layer object from the stored keys and calls it once. The result is
 * returned unchanged, so the layer adds no logic beyond logging. When the data layer throws, the
 * exception detail is logged through ExceptionUtility and the same exception is rethrown. The only
 * state shared between calls is the two read-only properties and the logger.
 */
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;
using LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchByColumnTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryWithBatchByColumnTemplate;
using LocalDbDataLayer.SalesWithInventoryWithBatchByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesWithInventoryWithBatchByColumnTemplate
{
    public class SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl : ISalesWithInventoryWithBatchByColumnTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// GetCurrentMethod inside a field initializer returns the constructor, whose DeclaringType
        /// is this class, so the logger carries this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// TemplateName stays null here. GetSalesWithInventoryWithBatchByColumnTemplateNames works
        /// anyway, but the add, delete and get-mapping methods would pass null to the data layer.
        /// </summary>
        public SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Create the instance this way before handling mappings, since those methods pass both
        /// values on.
        /// </summary>
        public SalesWithInventoryWithBatchByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Both properties are set once in a constructor and are getter-only, so they cannot drift
        /// between calls.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(
            List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> salesWithInventoryWithBatchByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object is built for every call; this class keeps no connection
                // of its own.
                ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The mappings and userName are handed on without validation, so a null or empty
                // list is passed through as given.
                salesTemplateFieldMappingDl.AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(salesWithInventoryWithBatchByColumnTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw keeps the exception's original stack trace, and the caller still
                // has to handle the failure.
                throw;
            }
        }
        public void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The delete is scoped only by the CompanyId and TemplateName supplied at
                // construction.
                salesTemplateFieldMappingDl.DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The data layer's list is returned directly, without copying.
                return salesTemplateFieldMappingDl.GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatchByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetSalesWithInventoryWithBatchByColumnTemplateNames()
        {
            try
            {
                ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(CompanyId);
                // Created with CompanyId only, so the names do not depend on TemplateName and this
                // method works whichever constructor was used.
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
