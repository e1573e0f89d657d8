/*
 * Delegates the inventory variant of the GSTR2 debit note field mappings for one company to
 * MargGSTR2DebitNotesFieldMappingForInventoryDl. Add, delete and get share only CompanyId and the
 * logger. Each of them creates its own data-layer object, so calls do not depend on one another or
 * on call order. A failure is logged through ExceptionUtility and rethrown to the caller.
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
    public class MargGSTR2DebitNotesFieldMappingForInventoryBl : IMargGSTR2DebitNotesFieldMappingForInventoryBl
    {
        /// <summary>
        /// The company scope for every data-layer object created by this class. It is set in the
        /// constructor and never changed.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Because the initializer runs inside the constructor, DeclaringType yields this class as
        /// the logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR2DebitNotesFieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Nothing is checked or copied here. The data layer receives the caller's list and user
        /// name directly.
        /// </summary>
        public void AddMargGSTR2DebitNotesFieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryDl dl = new MargGSTR2DebitNotesFieldMappingForInventoryDl(CompanyId);
                dl.AddMargGSTR2DebitNotesFieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // After logging, a bare throw hands the original exception back with its stack
                // trace.
                throw;
            }
        }

        public void DeleteMargGSTR2DebitNotesFieldMappingsForInventory()
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryDl dl = new MargGSTR2DebitNotesFieldMappingForInventoryDl(CompanyId);
                dl.DeleteMargGSTR2DebitNotesFieldMappingsForInventory();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting marg gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// A new data-layer object answers each call, and its list is returned without caching.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2DebitNotesFieldMappingsForInventory()
        {
            try
            {
                IMargGSTR2DebitNotesFieldMappingForInventoryDl dl = new MargGSTR2DebitNotesFieldMappingForInventoryDl(CompanyId);
                return dl.GetMargGSTR2DebitNotesFieldMappingsForInventory();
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
