/*
 * Passes GSTR1 credit note field mappings for one company between callers and
 * MargGSTR1CreditNotesFieldMappingDl, which does the storage work. Each of the three methods
 * builds a new data-layer object bound to CompanyId and makes a single call on it. If anything
 * goes wrong, the method logs the exception detail and rethrows it, so callers still see the
 * failure.
 */
using BusinessEntity.ECommerce.Marg;
using LocalDbBusinessLayer.Interface.ECommerce.Marg;
using LocalDbDataLayer.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Marg
{
    public class MargGSTR1CreditNotesFieldMappingBl : IMargGSTR1CreditNotesFieldMappingBl
    {
        /// <summary>
        /// Set once in the constructor. Every data-layer object this class creates is scoped to
        /// this company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// The field initializer runs as part of the constructor, so DeclaringType resolves to this
        /// class and log entries carry its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR1CreditNotesFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and user name go to the data layer exactly as given. Nothing is validated or
        /// changed here.
        /// </summary>
        public void AddMargGSTR1CreditNotesFieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingDl dl = new MargGSTR1CreditNotesFieldMappingDl(CompanyId);
                dl.AddMargGSTR1CreditNotesFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // A bare throw keeps the original stack trace, which throw exc would reset.
                throw;
            }
        }

        public void DeleteMargGSTR1CreditNotesFieldMappings()
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingDl dl = new MargGSTR1CreditNotesFieldMappingDl(CompanyId);
                dl.DeleteMargGSTR1CreditNotesFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns whatever list the data layer produces. Nothing is cached, so each call creates a
        /// new data-layer object and asks it again.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings()
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingDl dl = new MargGSTR1CreditNotesFieldMappingDl(CompanyId);
                return dl.GetMargGSTR1CreditNotesFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
