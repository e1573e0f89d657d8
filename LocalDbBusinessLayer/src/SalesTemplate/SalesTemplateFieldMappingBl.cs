/*
 * Exposes add, delete and read of sales template field mappings, and a listing of template names,
 * by delegating each call to a freshly created data-layer object. Mapping calls pass both
 * CompanyId and TemplateName to that object, and the name listing passes only CompanyId.
 * Exceptions are written to the class logger with their full detail and rethrown unchanged.
 */
using BusinessEntity.SalesTemplate;
using LocalDbBusinessLayer.Interface.SalesTemplate;
using LocalDbDataLayer.Interface.SalesTemplate;
using LocalDbDataLayer.SalesTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesTemplate
{
    public class SalesTemplateFieldMappingBl : ISalesTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// Because the field initializer executes inside the constructor, GetCurrentMethod points
        /// at the constructor and its DeclaringType is this class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// With this overload TemplateName stays null, which suits GetSalesTemplateNames; the other
        /// methods would pass that null on.
        /// </summary>
        public SalesTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Pairs the company with a template, as the mapping methods require.
        /// </summary>
        public SalesTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Both properties are fixed once constructed; to work on another template, create a new
        /// instance.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddSalesTemplateFieldMapping(
            List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object is made per call, so this class keeps no connection
                // between calls.
                ISalesTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesTemplateFieldMappingDl(CompanyId, TemplateName);
                // The list is handed over as is; no null or empty check is made here.
                salesTemplateFieldMappingDl.AddSalesTemplateFieldMapping(salesTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding Sales Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // A bare throw keeps the original stack trace while the error has already been
                // logged.
                throw;
            }
        }
        public void DeleteSalesTemplateFieldMappings()
        {
            try
            {
                ISalesTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesTemplateFieldMappingDl(CompanyId, TemplateName);
                // Removes the mappings for the stored company and template; there are no arguments
                // to narrow it further.
                salesTemplateFieldMappingDl.DeleteSalesTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting Sales Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings()
        {
            try
            {
                ISalesTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesTemplateFieldMappingDl(CompanyId, TemplateName);
                // Returns the data layer's list unchanged.
                return salesTemplateFieldMappingDl.GetSalesTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting Sales Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetSalesTemplateNames()
        {
            try
            {
                // Only CompanyId is supplied, so the names returned do not depend on TemplateName.
                ISalesTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesTemplateFieldMappingDl(CompanyId);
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
