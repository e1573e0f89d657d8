/*
 * Passes sales by-column template field mapping operations through to the local-database data
 * layer, keyed by a company and, for most calls, a template name. The concrete data-layer class
 * comes from the LocalDbDataLayer.SalesTemplate namespace, while its interface comes from the
 * SalesByColumnTemplate one. Every method creates its own data-layer object, makes one call and
 * returns the result. Failures are logged with their detail and then rethrown.
 */
using BusinessEntity.SalesByColumnTemplate;
using LocalDbBusinessLayer.Interface.SalesByColumnTemplate;
using LocalDbDataLayer.Interface.SalesByColumnTemplate;
using LocalDbDataLayer.SalesTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.SalesByColumnTemplate
{
    public class SalesByColumnTemplateFieldMappingBl : ISalesByColumnTemplateFieldMappingBl
    {
        #region Fields

        /// <summary>
        /// The logger is named after this class, because DeclaringType of the constructor running
        /// this initializer is SalesByColumnTemplateFieldMappingBl.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// TemplateName stays null with this overload, which is enough for
        /// GetSalesByColumnTemplateNames only.
        /// </summary>
        public SalesByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The add, delete and get-mapping methods rely on the templateName given here.
        /// </summary>
        public SalesByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        #endregion Constructor

        #region Public Properties

        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion Public Properties 

        #region Public Methods

        public void AddSalesByColumnTemplateFieldMapping(
            List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // The data-layer object is rebuilt from the current properties on each call;
                // nothing is reused from one call to the next.
                ISalesByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // userName is passed along with the list without any check; what gets stored for
                // it is decided in the data layer.
                salesTemplateFieldMappingDl.AddSalesByColumnTemplateFieldMapping(salesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                // The exception is rethrown unchanged after logging, so callers must still handle
                // it.
                throw;
            }
        }
        public void DeleteSalesByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The delete is scoped to this instance's CompanyId and TemplateName, with no
                // extra filter.
                salesTemplateFieldMappingDl.DeleteSalesByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings()
        {
            try
            {
                ISalesByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // The list comes straight from the data layer.
                return salesTemplateFieldMappingDl.GetSalesByColumnTemplateFieldMappings();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        public List<string> GetSalesByColumnTemplateNames()
        {
            try
            {
                // The template name is omitted, so the returned names cover the company rather
                // than one template.
                ISalesByColumnTemplateFieldMappingDl salesTemplateFieldMappingDl = new SalesByColumnTemplateFieldMappingDl(CompanyId);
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
