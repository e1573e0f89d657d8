/*
 * Company-scoped wrapper around MargGSTR1FieldMappingForInventoryDl for the inventory set of GSTR1
 * field mappings. Add hands a MargFieldMapping list and a user name down, Delete clears with no
 * arguments, and Get returns the list the data layer yields. Every method builds the data-layer
 * object on the spot with the stored CompanyId. On any exception it logs the detail from
 * ExceptionUtility and rethrows.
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
    public class MargGSTR1FieldMappingForInventoryBl : IMargGSTR1FieldMappingForInventoryBl
    {
        /// <summary>
        /// Assigned only in the constructor. All three operations pass this value, and nothing else
        /// about the company, to the data layer.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public MargGSTR1FieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        public void AddMargGSTR1FieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                IMargGSTR1FieldMappingForInventoryDl margFieldMappingDl = new MargGSTR1FieldMappingForInventoryDl(CompanyId);
                margFieldMappingDl.AddMargGSTR1FieldMappingForInventory(margFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding gstr1 field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing with a bare throw keeps the original stack trace intact.
                throw;
            }
        }
        /// <summary>
        /// There is no filter parameter, so the only scope the data layer is given is the company
        /// id.
        /// </summary>
        public void DeleteMargGSTR1FieldMappingsForInventory()
        {
            try
            {
                IMargGSTR1FieldMappingForInventoryDl margFieldMappingDl = new MargGSTR1FieldMappingForInventoryDl(CompanyId);
                margFieldMappingDl.DeleteMargGSTR1FieldMappingsForInventory();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting marg gstr1 field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each call queries afresh through a new data-layer object, and this class caches no
        /// results.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1FieldMappingsForInventory()
        {
            try
            {
                IMargGSTR1FieldMappingForInventoryDl margFieldMappingDl = new MargGSTR1FieldMappingForInventoryDl(CompanyId);
                return margFieldMappingDl.GetMargGSTR1FieldMappingsForInventory();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg gstr1 field mapping for inventory. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
