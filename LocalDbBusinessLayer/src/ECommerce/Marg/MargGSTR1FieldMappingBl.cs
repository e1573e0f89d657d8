/*
 * Forwards the storing, removal and retrieval of GSTR1 field mappings for one company to
 * MargGSTR1FieldMappingDl. The company id is fixed at construction and handed to a new data-layer
 * instance in every method, and no other state is shared between calls. Mappings travel as
 * MargFieldMapping lists. Every exception is logged with its full detail before being rethrown to
 * the caller.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.ECommerce.Marg;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
namespace LocalDbBusinessLayer.ECommerce.Marg
{
    public class MargGSTR1FieldMappingBl : IMargGSTR1FieldMappingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public MargGSTR1FieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// The list and user name are forwarded without any null or emptiness checks.
        /// </summary>
        public void AddMargGSTR1FieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                // Each call gets its own data-layer object; only CompanyId and the logger are
                // shared across calls.
                IMargGSTR1FieldMappingDl flipkartFieldMappingDl = new MargGSTR1FieldMappingDl(CompanyId);
                flipkartFieldMappingDl.AddMargGSTR1FieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; rethrows the same exception with its stack trace, so logging does not
                // hide the failure.
                throw;
            }
        }
        public void DeleteMargGSTR1FieldMappings()
        {
            try
            {
                IMargGSTR1FieldMappingDl flipkartFieldMappingDl = new MargGSTR1FieldMappingDl(CompanyId);
                flipkartFieldMappingDl.DeleteMargGSTR1FieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's list directly. On failure nothing is returned, and the
        /// exception propagates after logging.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1FieldMappings()
        {
            try
            {
                IMargGSTR1FieldMappingDl flipkartFieldMappingDl = new MargGSTR1FieldMappingDl(CompanyId);
                return flipkartFieldMappingDl.GetMargGSTR1FieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart field mapping b2b. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
