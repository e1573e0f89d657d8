/*
 * Inventory-side counterpart for sales-return field mappings. It keeps a company id and sends Add,
 * Delete and Get to JioSalesReturnFieldMappingForInventoryDl, building that data-layer object
 * afresh in every method. Records travel as JioSalesReturnFieldMapping lists in both directions,
 * and the user name is forwarded on add. Errors are logged with
 * ExceptionUtility.GetExceptionDetail and rethrown, so callers must still handle them.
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
    public class JioSalesReturnFieldMappingForInventoryBl : IJioSalesReturnFieldMappingForInventoryBl
    {
        /// <summary>
        /// A get-only auto-property assigned once in the constructor, so working with a different
        /// company needs a new instance of this class.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioSalesReturnFieldMappingForInventoryBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        public void AddJioSalesReturnFieldMappingForInventory(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName)
        {
            try
            {
                IJioSalesReturnFieldMappingForInventoryDl JioFieldMappingDl = new JioSalesReturnFieldMappingForInventoryDl(CompanyId);
                JioFieldMappingDl.AddJioSalesReturnFieldMappingForInventory(JioSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding  field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The log entry only adds context; the caller receives the same exception object.
                throw;
            }
        }
        /// <summary>
        /// Takes no arguments, so which records are removed is left to the data layer built with
        /// the stored company id.
        /// </summary>
        public void DeleteJioSalesReturnFieldMappingsForInventory()
        {
            try
            {
                IJioSalesReturnFieldMappingForInventoryDl JioFieldMappingDl = new JioSalesReturnFieldMappingForInventoryDl(CompanyId);
                JioFieldMappingDl.DeleteJioSalesReturnFieldMappingsForInventory();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio  field mapping for inventory. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// No result is cached, so two calls in a row each query the data layer.
        /// </summary>
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory()
        {
            try
            {
                IJioSalesReturnFieldMappingForInventoryDl JioFieldMappingDl = new JioSalesReturnFieldMappingForInventoryDl(CompanyId);
                return JioFieldMappingDl.GetJioSalesReturnFieldMappingsForInventory();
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
