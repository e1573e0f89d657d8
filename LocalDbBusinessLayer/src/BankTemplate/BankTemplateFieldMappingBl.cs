/*
 * Forwards bank template field-mapping adds, deletes and reads to BankTemplateFieldMappingDl,
 * scoped by the company id and template name fixed at construction. Each method builds a new
 * data-layer object per call, so the two read-only properties are the only state shared between
 * calls. No call order is enforced here. Every failure is logged with its exception detail and
 * then rethrown, so callers still receive the data layer's exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.BankTemplate;
using LocalDbBusinessLayer.Interface.BankTemplate;
using LocalDbDataLayer.BankTemplate;
using LocalDbDataLayer.Interface.BankTemplate;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.BankTemplate
{
    public class BankTemplateFieldMappingBl : IBankTemplateFieldMappingBl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// As a field initializer this runs during construction, so
        /// GetCurrentMethod().DeclaringType resolves to this class and entries are logged under its
        /// name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Leaves TemplateName null; GetBankTemplateNames is the only method that does not hand
        /// TemplateName to the data layer, so the others pass null when this constructor was used.
        /// </summary>
        public BankTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public BankTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// No check on an empty list, duplicate entries or a null userName is made here; the
        /// arguments reach the data layer exactly as given.
        /// </summary>
        public void AddBankTemplateFieldMapping(List<BankTemplateFieldMapping> bankTemplateFieldMappings, string userName)
        {
            try
            {
                IBankTemplateFieldMappingDl bankTemplateFieldMappingDl = new BankTemplateFieldMappingDl(CompanyId, TemplateName);
                bankTemplateFieldMappingDl.AddBankTemplateFieldMapping(bankTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the caught exception with its original stack trace, so
                // logging here neither swallows nor replaces the failure.
                throw;
            }
        }

        public void DeleteBankTemplateFieldMappings()
        {
            try
            {
                IBankTemplateFieldMappingDl bankTemplateFieldMappingDl = new BankTemplateFieldMappingDl(CompanyId, TemplateName);
                bankTemplateFieldMappingDl.DeleteBankTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<BankTemplateFieldMapping> GetBankTemplateFieldMappings()
        {
            try
            {
                IBankTemplateFieldMappingDl bankTemplateFieldMappingDl = new BankTemplateFieldMappingDl(CompanyId, TemplateName);
                return bankTemplateFieldMappingDl.GetBankTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<string> GetBankTemplateNames()
        {
            try
            {
                // Built with CompanyId alone, so this lookup does not depend on TemplateName and
                // works with either constructor.
                IBankTemplateFieldMappingDl bankTemplateFieldMappingDl = new BankTemplateFieldMappingDl(CompanyId);
                return bankTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
