/*
 * Gives callers add, delete and get access to one company's GSTR2 field mappings by forwarding to
 * MargGSTR2FieldMappingDl. Each method constructs a data-layer object from CompanyId and makes one
 * call on it. Exceptions are logged with their detail and then rethrown unchanged.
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
    public class MargGSTR2FieldMappingBl : IMargGSTR2FieldMappingBl
    {
        /// <summary>
        /// Set by the constructor and used to scope every data-layer object created below.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Created during construction, so log entries are tagged with this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR2FieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The list and user name pass to the data layer without any checks in this layer.
        /// </summary>
        public void AddMargGSTR2FieldMapping(List<MargFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2FieldMappingDl dl = new MargGSTR2FieldMappingDl(CompanyId);
                dl.AddMargGSTR2FieldMapping(flipkartFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // The bare throw preserves the stack trace of the original failure.
                throw;
            }
        }

        public void DeleteMargGSTR2FieldMappings()
        {
            try
            {
                IMargGSTR2FieldMappingDl dl = new MargGSTR2FieldMappingDl(CompanyId);
                dl.DeleteMargGSTR2FieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting flipkart field mapping b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's result directly. No cached copy is kept, so each call asks a
        /// new data-layer object.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2FieldMappings()
        {
            try
            {
                IMargGSTR2FieldMappingDl dl = new MargGSTR2FieldMappingDl(CompanyId);
                return dl.GetMargGSTR2FieldMappings();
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
