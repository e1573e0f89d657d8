/*
 * Wraps MargGSTR2FieldMappingForInventoryDl to add, delete and read one company's GSTR2 field
 * mappings for inventory. Apart from CompanyId and the logger, no state is held. Each method
 * builds its own data-layer object, so there is no required call order. Any exception is logged
 * through ExceptionUtility and rethrown for the caller to handle.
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
    public class MargGSTR2FieldMappingForInventoryBl : IMargGSTR2FieldMappingForInventoryBl
    {
        /// <summary>
        /// The only value handed to each data-layer object. It keeps all work within this company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// The initializer executes in the constructor, so DeclaringType resolves to this class for
        /// the logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR2FieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The caller's list and user name reach the data layer unchanged, with no validation here.
        /// </summary>
        public void AddMargGSTR2FieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryDl dl = new MargGSTR2FieldMappingForInventoryDl(CompanyId);
                dl.AddMargGSTR2FieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // Rethrowing with a bare throw keeps the original exception and stack trace after
                // the log entry.
                throw;
            }
        }

        public void DeleteMargGSTR2FieldMappingsForInventory()
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryDl dl = new MargGSTR2FieldMappingForInventoryDl(CompanyId);
                dl.DeleteMargGSTR2FieldMappingsForInventory();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting marg gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Each call creates a new data-layer object and returns its list, with no caching in this
        /// class.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2FieldMappingsForInventory()
        {
            try
            {
                IMargGSTR2FieldMappingForInventoryDl dl = new MargGSTR2FieldMappingForInventoryDl(CompanyId);
                return dl.GetMargGSTR2FieldMappingsForInventory();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting marg gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
