/*
 * Forwards credit-notes-by-column template field-mapping adds, deletes and reads to
 * CreditNotesByColumnTemplateFieldMappingDl, using the company id and template name fixed when the
 * object is built. Each method creates its own data-layer object, so calls share no state beyond
 * the two get-only properties. Any exception is logged with ExceptionUtility's detail text and
 * then rethrown, leaving recovery to the caller.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.CreditNotesByColumnTemplate;
using LocalDbBusinessLayer.Interface.CreditNotesByColumnTemplate;
using LocalDbDataLayer.CreditNotesTemplate;
using LocalDbDataLayer.Interface.CreditNotesByColumnTemplate;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.CreditNotesByColumnTemplate
{
    public class CreditNotesByColumnTemplateFieldMappingBl : ICreditNotesByColumnTemplateFieldMappingBl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// Evaluated as part of construction, so the logger is named after this class rather than
        /// after a method.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only GetCreditNotesByColumnTemplateNames skips TemplateName, so instances built here
        /// pass a null TemplateName to the data layer for add, delete and get-mappings.
        /// </summary>
        public CreditNotesByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public CreditNotesByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// The list and userName are passed through untouched; empty, null or duplicate entries are
        /// not filtered at this layer.
        /// </summary>
        public void AddCreditNotesByColumnTemplateFieldMapping(List<CreditNotesByColumnTemplateFieldMapping> creditNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingDl creditNotesByColumnTemplateFieldMappingDl = new CreditNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                creditNotesByColumnTemplateFieldMappingDl.AddCreditNotesByColumnTemplateFieldMapping(creditNotesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding CreditNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw preserves the original exception and stack trace, so the log entry
                // adds context without changing what callers catch.
                throw;
            }
        }

        public void DeleteCreditNotesByColumnTemplateFieldMappings()
        {
            try
            {
                ICreditNotesByColumnTemplateFieldMappingDl creditNotesByColumnTemplateFieldMappingDl = new CreditNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                creditNotesByColumnTemplateFieldMappingDl.DeleteCreditNotesByColumnTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting CreditNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings()
        {
            try
            {
                // Template-scoped read: the same CompanyId with a different TemplateName selects a
                // different set of mappings.
                ICreditNotesByColumnTemplateFieldMappingDl creditNotesByColumnTemplateFieldMappingDl = new CreditNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                return creditNotesByColumnTemplateFieldMappingDl.GetCreditNotesByColumnTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting CreditNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<string> GetCreditNotesByColumnTemplateNames()
        {
            try
            {
                // Company-only data-layer constructor, so this lookup ignores TemplateName and is
                // usable from an instance built with just a company id.
                ICreditNotesByColumnTemplateFieldMappingDl creditNotesByColumnTemplateFieldMappingDl = new CreditNotesByColumnTemplateFieldMappingDl(CompanyId);
                return creditNotesByColumnTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
