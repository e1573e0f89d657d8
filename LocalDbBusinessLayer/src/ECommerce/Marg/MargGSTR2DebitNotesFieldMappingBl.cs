/*
 * Moves GSTR2 debit note field mappings for one company to and from
 * MargGSTR2DebitNotesFieldMappingDl. Each method creates a new data-layer object scoped by
 * CompanyId and makes exactly one call on it. Errors are logged with their full detail and
 * rethrown, so the outcome seen by callers is unchanged.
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
    public class MargGSTR2DebitNotesFieldMappingBl : IMargGSTR2DebitNotesFieldMappingBl
    {
        /// <summary>
        /// Assigned once. Every data-layer call made by this class is bound to this company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Initialised as part of construction, so DeclaringType names this class in log output.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR2DebitNotesFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The mappings and user name are passed through to the data layer as they are, with no
        /// validation in this layer.
        /// </summary>
        public void AddMargGSTR2DebitNotesFieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingDl dl = new MargGSTR2DebitNotesFieldMappingDl(CompanyId);
                dl.AddMargGSTR2DebitNotesFieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // The bare throw rethrows the same exception with its stack trace intact.
                throw;
            }
        }

        public void DeleteMargGSTR2DebitNotesFieldMappings()
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingDl dl = new MargGSTR2DebitNotesFieldMappingDl(CompanyId);
                dl.DeleteMargGSTR2DebitNotesFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's list directly. Each call creates a new data-layer object, and
        /// nothing is cached here.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappings()
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingDl dl = new MargGSTR2DebitNotesFieldMappingDl(CompanyId);
                return dl.GetMargGSTR2DebitNotesFieldMappings();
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
