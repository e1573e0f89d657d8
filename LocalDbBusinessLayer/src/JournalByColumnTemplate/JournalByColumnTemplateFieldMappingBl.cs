/*
 * Forwards JournalByColumn template field-mapping requests to the local-database data layer and
 * adds no logic of its own. Each public method builds a new data-layer object from the company id
 * and template name this instance holds, makes one call on it, and returns the result. Any
 * exception is logged in full and rethrown, so callers still see the failure.
 */
using BusinessEntity.JournalByColumnTemplate;
using LocalDbBusinessLayer.Interface.JournalByColumnTemplate;
using LocalDbDataLayer.Interface.JournalByColumnTemplate;
using LocalDbDataLayer.JournalByColumnTemplate;
using System;
using System.Collections.Generic;
using Utility;
using System.Reflection;
using log4net;

namespace LocalDbBusinessLayer.JournalByColumnTemplate
{
    public class JournalByColumnTemplateFieldMappingBl : IJournalByColumnTemplateFieldMappingBl 
    {
        /// <summary>
        /// A log4net logger named after this class; every catch block below writes to it before
        /// rethrowing.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public Guid CompanyId { get; }
        /// <summary>
        /// Only the two-argument constructor sets this. With the one-argument constructor it stays
        /// null, and that null is what Add, Delete and Get pass to the data layer.
        /// </summary>
        public string TemplateName { get; }

        public JournalByColumnTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public JournalByColumnTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        public void AddJournalByColumnTemplateFieldMapping(List<JournalByColumnTemplateFieldMapping> JournalByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                // A new data-layer object is made on every call instead of being kept in a field,
                // so calls share nothing except the two read-only values.
                IJournalByColumnTemplateFieldMappingDl journalByColumnTemplateFieldMappingDl = new JournalByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                journalByColumnTemplateFieldMappingDl.AddJournalByColumnTemplateFieldMapping(JournalByColumnTemplateFieldMappings, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding JournalByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw keeps the original stack trace. The log line is an extra record and
                // does not replace the exception.
                throw;
            }
        }

        public void DeleteJournalByColumnTemplateFieldMappings()
        {
            try
            {
                IJournalByColumnTemplateFieldMappingDl journalByColumnTemplateFieldMappingDl = new JournalByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                journalByColumnTemplateFieldMappingDl.DeleteJournalByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting JournalByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings()
        {
            try
            {
                IJournalByColumnTemplateFieldMappingDl journalByColumnTemplateFieldMappingDl = new JournalByColumnTemplateFieldMappingDl(CompanyId,TemplateName);
                return journalByColumnTemplateFieldMappingDl.GetJournalByColumnTemplateFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting JournalByColumn Template Field Mapping. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        public List<string> GetJournalByColumnTemplateNames()
        {
            try
            {
                // This is built with the company id alone, so listing names works on an instance
                // made by either constructor.
                IJournalByColumnTemplateFieldMappingDl journalByColumnTemplateFieldMappingDl = new JournalByColumnTemplateFieldMappingDl(CompanyId);
                return journalByColumnTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: "+  ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
