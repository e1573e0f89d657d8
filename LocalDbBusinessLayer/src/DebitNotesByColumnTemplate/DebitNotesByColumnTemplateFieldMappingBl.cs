/*
 * Forwards debit-notes-by-column template field-mapping adds, deletes and reads to
 * DebitNotesByColumnTemplateFieldMappingDl, scoped by the company id and template name given to
 * the constructor. No data-layer object is kept; each method builds one, so only the read-only
 * CompanyId and TemplateName persist across calls. Errors are logged with their detail and
 * rethrown unchanged, so this class adds logging but no recovery.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.DebitNotesByColumnTemplate;
using LocalDbBusinessLayer.Interface.DebitNotesByColumnTemplate;
using LocalDbDataLayer.DebitNotesTemplate;
using LocalDbDataLayer.Interface.DebitNotesByColumnTemplate;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.DebitNotesByColumnTemplate
{
    public class DebitNotesByColumnTemplateFieldMappingBl : IDebitNotesByColumnTemplateFieldMappingBl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// Set during construction, where GetCurrentMethod().DeclaringType is this class, so log
        /// entries carry this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// With this constructor TemplateName is null; GetDebitNotesByColumnTemplateNames is the
        /// only method that does not forward it, so the mapping methods pass null.
        /// </summary>
        public DebitNotesByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public DebitNotesByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// Arguments reach the data layer as given, with no check here for an empty list or a null
        /// userName.
        /// </summary>
        public void AddDebitNotesByColumnTemplateFieldMapping(List<DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingDl debitNotesByColumnTemplateFieldMappingDl = new DebitNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                debitNotesByColumnTemplateFieldMappingDl.AddDebitNotesByColumnTemplateFieldMapping(debitNotesByColumnTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding DebitNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Bare throw rethrows the same exception with its stack trace intact after
                // logging.
                throw;
            }
        }

        public void DeleteDebitNotesByColumnTemplateFieldMappings()
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingDl debitNotesByColumnTemplateFieldMappingDl = new DebitNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                // Deletion is scoped by CompanyId and TemplateName together, so it targets only
                // the mappings of the template this instance was built for.
                debitNotesByColumnTemplateFieldMappingDl.DeleteDebitNotesByColumnTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting DebitNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings()
        {
            try
            {
                IDebitNotesByColumnTemplateFieldMappingDl debitNotesByColumnTemplateFieldMappingDl = new DebitNotesByColumnTemplateFieldMappingDl(CompanyId, TemplateName);
                return debitNotesByColumnTemplateFieldMappingDl.GetDebitNotesByColumnTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting DebitNotesByColumn Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<string> GetDebitNotesByColumnTemplateNames()
        {
            try
            {
                // Only CompanyId is passed, so the names are looked up independently of
                // TemplateName.
                IDebitNotesByColumnTemplateFieldMappingDl debitNotesByColumnTemplateFieldMappingDl = new DebitNotesByColumnTemplateFieldMappingDl(CompanyId);
                return debitNotesByColumnTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
