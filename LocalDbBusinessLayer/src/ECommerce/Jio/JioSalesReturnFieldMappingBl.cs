/*
 * Handles sales-return field mappings for a single company by forwarding each operation to a newly
 * created JioSalesReturnFieldMappingDl. AddJioSalesReturnFieldMapping stores a list of
 * JioSalesReturnFieldMapping along with a user name. DeleteJioSalesReturnFieldMappings clears them
 * without arguments, and GetJioSalesReturnFieldMappings reads them back. The class holds no state
 * besides the company id and its logger, and every method logs and rethrows any exception.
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
    public class JioSalesReturnFieldMappingBl : IJioSalesReturnFieldMappingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioSalesReturnFieldMappingBl(Guid companyId)
        {
             CompanyId = companyId;
        }
        /// <summary>
        /// Neither the list nor userName is checked here, so a null or empty list reaches the data
        /// layer unchanged.
        /// </summary>
        public void AddJioSalesReturnFieldMapping(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName)
        {
            try
            {
                // Built for this call with the instance's CompanyId, so each operation works on
                // the company fixed when this object was created.
                IJioSalesReturnFieldMappingDl jioFieldMappingDl = new JioSalesReturnFieldMappingDl( CompanyId);
                jioFieldMappingDl.AddJioSalesReturnFieldMapping(JioSalesReturnFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        public void DeleteJioSalesReturnFieldMappings()
        {
            try
            {
                IJioSalesReturnFieldMappingDl  jioFieldMappingDl = new JioSalesReturnFieldMappingDl( CompanyId);
                jioFieldMappingDl.DeleteJioSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Whatever list the data layer returns is passed straight back. An exception skips the
        /// return and propagates after logging.
        /// </summary>
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings()
        {
            try
            {
                IJioSalesReturnFieldMappingDl  jioFieldMappingDl = new JioSalesReturnFieldMappingDl( CompanyId);
                return jioFieldMappingDl.GetJioSalesReturnFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio field mapping. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
