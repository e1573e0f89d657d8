/*
 * Passes JournalByRow template field-mapping calls to the local-database data layer without
 * changing them. The company id, plus the template name for per-template work, is fixed at
 * construction. Each method then opens its own data-layer object, delegates once, and on failure
 * logs the exception detail before rethrowing it unchanged.
 */
using BusinessEntity.JournalByRowTemplate;
using LocalDbBusinessLayer.Interface.JournalByRowTemplate;
using LocalDbDataLayer.Interface.JournalByRowTemplate;
using LocalDbDataLayer.JournalByRowTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.JournalByRowTemplate
{
    public class JournalByRowTemplateFieldMappingBl : IJournalByRowTemplateFieldMappingBl 
    {
        /// <summary>
        /// The logger is created per instance under this class's type name, which is how its log
        /// lines can be told apart from the other template classes.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// This stays null unless the two-argument constructor was used. The mapping methods still
        /// pass it through as it is.
        /// </summary>
        public string TemplateName { get; }

        public JournalByRowTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public JournalByRowTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        public void AddJournalByRowTemplateFieldMapping(List<JournalByRowTemplateFieldMapping> JournalByRowTemplateFieldMappings, string userName)
        {
            try
            {
                // The list and userName go on unchecked. Nothing here guards against a null or
                // empty list.
                IJournalByRowTemplateFieldMappingDl journalByRowTemplateFieldMappingDl = new JournalByRowTemplateFieldMappingDl(CompanyId,TemplateName);
                journalByRowTemplateFieldMappingDl.AddJournalByRowTemplateFieldMapping(JournalByRowTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding JournalByRow Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // Rethrowing with a bare throw preserves the original exception and stack trace
                // for the caller.
                throw;
            }
        }

        /// <summary>
        /// This takes no arguments, so what it removes is set only by the CompanyId and
        /// TemplateName the data-layer object receives.
        /// </summary>
        public void DeleteJournalByRowTemplateFieldMappings()
        {
            try
            {
                IJournalByRowTemplateFieldMappingDl journalByRowTemplateFieldMappingDl = new JournalByRowTemplateFieldMappingDl(CompanyId,TemplateName);
                journalByRowTemplateFieldMappingDl.DeleteJournalByRowTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting JournalByRow Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings()
        {
            try
            {
                IJournalByRowTemplateFieldMappingDl journalByRowTemplateFieldMappingDl = new JournalByRowTemplateFieldMappingDl(CompanyId,TemplateName);
                return journalByRowTemplateFieldMappingDl.GetJournalByRowTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting JournalByRow Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetJournalByRowTemplateNames()
        {
            try
            {
                // Only the company id is needed to list template names, so TemplateName is not
                // passed here.
                IJournalByRowTemplateFieldMappingDl journalByRowTemplateFieldMappingDl = new JournalByRowTemplateFieldMappingDl(CompanyId);
                return journalByRowTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
