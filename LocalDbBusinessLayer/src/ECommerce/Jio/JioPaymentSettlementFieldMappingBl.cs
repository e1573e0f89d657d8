/*
 * Sits between callers and JioPaymentSettlementFieldMappingDl for the payment-settlement field
 * mappings of one company. Add takes a list of JioPaymentSettlementFieldMapping plus the acting
 * user name, Delete takes nothing, and Get returns the list the data layer produces. The only
 * scoping comes from the CompanyId given to the data-layer constructor. Each call builds its own
 * data-layer instance, logs any exception through log4net and rethrows it.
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
    public class JioPaymentSettlementFieldMappingBl : IJioPaymentSettlementFieldMappingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioPaymentSettlementFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        public void AddJioPaymentSettlementFieldMapping(List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                IJioPaymentSettlementFieldMappingDl jioFieldMappingDl = new JioPaymentSettlementFieldMappingDl(CompanyId);
                jioFieldMappingDl.AddJioPaymentSettlementFieldMapping(jioPaymentSettlementFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio payment settlement field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing after logging means a failure is both recorded and reported to the
                // caller.
                throw;
            }
        }
        /// <summary>
        /// Takes no filter, so the only input the data layer receives is the company id passed to
        /// its constructor.
        /// </summary>
        public void DeleteJioPaymentSettlementFieldMappings()
        {
            try
            {
                IJioPaymentSettlementFieldMappingDl jioFieldMappingDl = new JioPaymentSettlementFieldMappingDl(CompanyId);
                jioFieldMappingDl.DeleteJioPaymentSettlementFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's list as it is, with no copying, sorting or filtering here.
        /// </summary>
        public List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings()
        {
            try
            {
                IJioPaymentSettlementFieldMappingDl jioFieldMappingDl = new JioPaymentSettlementFieldMappingDl(CompanyId);
                return jioFieldMappingDl.GetJioPaymentSettlementFieldMappings();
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
