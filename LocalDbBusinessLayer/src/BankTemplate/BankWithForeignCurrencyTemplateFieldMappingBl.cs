/*
 * Forwards foreign-currency bank template field-mapping adds, deletes and reads to
 * BankWithForeignCurrencyTemplateFieldMappingDl, scoped by the company id and template name set in
 * the constructor. A fresh data-layer object is created in every method, so nothing but the
 * read-only CompanyId and TemplateName carries over between calls. Failures are logged and
 * rethrown rather than handled, so callers keep the exception the data layer raised.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.BankTemplate;
using LocalDbBusinessLayer.Interface.BankTemplate;
using LocalDbDataLayer.BankWithForeignCurrencyTemplate;
using LocalDbDataLayer.Interface.BankTemplate;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.BankTemplate
{
    public class BankWithForeignCurrencyTemplateFieldMappingBl : IBankWithForeignCurrencyTemplateFieldMappingBl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// Initialized during construction, so the declaring type is this class; since the log
        /// texts below match those of BankTemplateFieldMappingBl, this logger's name is what tells
        /// the two sources apart in the log.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// TemplateName stays null with this constructor; only
        /// GetBankWithForeignCurrencyTemplateNames avoids passing it on, so the add, delete and
        /// get-mappings calls forward null in that case.
        /// </summary>
        public BankWithForeignCurrencyTemplateFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public BankWithForeignCurrencyTemplateFieldMappingBl(Guid companyId, string templateName)
        {
            CompanyId = companyId;
            TemplateName = templateName;
        }

        /// <summary>
        /// The mapping list and userName go to the data layer unchanged; an empty or null list is
        /// not filtered out here.
        /// </summary>
        public void AddBankWithForeignCurrencyTemplateFieldMapping(List<BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplateFieldMappings, string userName)
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingDl bankWithForeignCurrencyTemplateFieldMappingDl = new BankWithForeignCurrencyTemplateFieldMappingDl(CompanyId, TemplateName);
                bankWithForeignCurrencyTemplateFieldMappingDl.AddBankWithForeignCurrencyTemplateFieldMapping(bankWithForeignCurrencyTemplateFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing with a bare throw keeps the original stack trace after the error is
                // logged.
                throw;
            }
        }

        public void DeleteBankWithForeignCurrencyTemplateFieldMappings()
        {
            try
            {
                IBankWithForeignCurrencyTemplateFieldMappingDl bankWithForeignCurrencyTemplateFieldMappingDl = new BankWithForeignCurrencyTemplateFieldMappingDl(CompanyId, TemplateName);
                bankWithForeignCurrencyTemplateFieldMappingDl.DeleteBankWithForeignCurrencyTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings()
        {
            try
            {
                // Scoped by both CompanyId and TemplateName, so the result depends on which
                // constructor built this instance.
                IBankWithForeignCurrencyTemplateFieldMappingDl bankWithForeignCurrencyTemplateFieldMappingDl = new BankWithForeignCurrencyTemplateFieldMappingDl(CompanyId, TemplateName);
                return bankWithForeignCurrencyTemplateFieldMappingDl.GetBankWithForeignCurrencyTemplateFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Bank Template Field Mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<string> GetBankWithForeignCurrencyTemplateNames()
        {
            try
            {
                // Uses the company-only data-layer constructor, so the names returned are looked
                // up by CompanyId alone, whatever TemplateName holds.
                IBankWithForeignCurrencyTemplateFieldMappingDl bankWithForeignCurrencyTemplateFieldMappingDl = new BankWithForeignCurrencyTemplateFieldMappingDl(CompanyId);
                return bankWithForeignCurrencyTemplateFieldMappingDl.GetTemplateNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Same log-and-rethrow pattern as the other methods; the caller decides how to
                // recover.
                throw;
            }
        }
    }
}
