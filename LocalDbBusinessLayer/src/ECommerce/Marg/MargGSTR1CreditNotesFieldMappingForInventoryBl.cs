/*
 * Handles the inventory variant of the GSTR1 credit note field mappings for one company by
 * delegating to MargGSTR1CreditNotesFieldMappingForInventoryDl. Add, delete and get each create
 * their own data-layer object from CompanyId, so no connection or state is held between calls. Any
 * exception is logged through ExceptionUtility and then rethrown unchanged.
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
    public class MargGSTR1CreditNotesFieldMappingForInventoryBl : IMargGSTR1CreditNotesFieldMappingForInventoryBl
    {
        /// <summary>
        /// The only state the class carries. It is fixed at construction and handed to every
        /// data-layer object created below.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// The logger is named after this class, because the initializer executes within its
        /// constructor.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR1CreditNotesFieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// This layer adds no checks. The list and user name reach the data layer untouched, so any
        /// rules about them live there.
        /// </summary>
        public void AddMargGSTR1CreditNotesFieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryDl dl = new MargGSTR1CreditNotesFieldMappingForInventoryDl(CompanyId);
                dl.AddMargGSTR1CreditNotesFieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // Rethrowing with a bare throw preserves the stack trace for callers after the
                // error is logged.
                throw;
            }
        }

        public void DeleteMargGSTR1CreditNotesFieldMappingsForInventory()
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryDl dl = new MargGSTR1CreditNotesFieldMappingForInventoryDl(CompanyId);
                dl.DeleteMargGSTR1CreditNotesFieldMappingsForInventory();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting marg gstr1 field mapping for inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Each call builds a new data-layer object and returns its list directly, with no caching
        /// in this class.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappingsForInventory()
        {
            try
            {
                IMargGSTR1CreditNotesFieldMappingForInventoryDl dl = new MargGSTR1CreditNotesFieldMappingForInventoryDl(CompanyId);
                return dl.GetMargGSTR1CreditNotesFieldMappingsForInventory();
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
