/*
 * Wraps the inventory variant of field-mapping storage for one company. Each public method creates
 * a JioFieldMappingForInventoryDl with the stored CompanyId, forwards the call, and returns its
 * result if there is one. The list passed to AddJioFieldMappingForInventory and the user name are
 * not checked here, so only the data layer handles or rejects null or empty input. Exceptions are
 * written to the log with ExceptionUtility detail and rethrown.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.ECommerce.Jio;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
namespace LocalDbBusinessLayer.ECommerce.Jio
{
    public class JioFieldMappingForInventoryBl : IJioFieldMappingForInventoryBl
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards, this is the only value that ties
        /// the calls to a company.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioFieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        public void AddJioFieldMappingForInventory(List<JioFieldMapping> JioFieldMappings, string userName)
        {
            try
            {
                IJioFieldMappingForInventoryDl  JioFieldMappingDl = new JioFieldMappingForInventoryDl( CompanyId);
                JioFieldMappingDl.AddJioFieldMappingForInventory(JioFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding  field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; with no operand rethrows the caught exception with its stack trace
                // intact, so logging here does not swallow the error.
                throw;
            }
        }
        public void DeleteJioFieldMappingsForInventory()
        {
            try
            {
                IJioFieldMappingForInventoryDl JioFieldMappingDl = new JioFieldMappingForInventoryDl( CompanyId);
                JioFieldMappingDl.DeleteJioFieldMappingsForInventory();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio  field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioFieldMapping> GetJioFieldMappingsForInventory()
        {
            try
            {
                IJioFieldMappingForInventoryDl JioFieldMappingDl = new JioFieldMappingForInventoryDl(CompanyId);
                return JioFieldMappingDl.GetJioFieldMappingsForInventory();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio  field mapping for inventory. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
