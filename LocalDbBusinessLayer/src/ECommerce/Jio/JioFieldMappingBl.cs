/*
 * Gives callers a business-layer entry point for storing, clearing and reading field-mapping
 * records of one company. Each operation is handed to a JioFieldMappingDl built with the company
 * id held by the instance. No state is kept between calls beyond that id and the logger, so this
 * class does not require Add, Delete or Get to be called in any particular order. Every failure is
 * logged with full detail and then rethrown unchanged to the caller.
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
    public class JioFieldMappingBl : IJioFieldMappingBl
    {
        public Guid CompanyId { get; }
        /// <summary>
        /// Field initializers run inside the constructor, so GetCurrentMethod().DeclaringType
        /// resolves to this class and log entries are tagged with its name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioFieldMappingBl(Guid companyId)
        {
             CompanyId = companyId;
        }
        public void AddJioFieldMapping(List<JioFieldMapping> JioFieldMappings, string userName)
        {
            try
            {
                // A fresh data-layer object is made for each call and nothing is cached, so every
                // call uses the company id fixed at construction.
                IJioFieldMappingDl jioFieldMappingDl = new JioFieldMappingDl( CompanyId);
                jioFieldMappingDl.AddJioFieldMapping(JioFieldMappings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so callers still see the failure
                // after it is logged.
                throw;
            }
        }
        public void DeleteJioFieldMappings()
        {
            try
            {
                IJioFieldMappingDl  jioFieldMappingDl = new JioFieldMappingDl( CompanyId);
                jioFieldMappingDl.DeleteJioFieldMappings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioFieldMapping> GetJioFieldMappings()
        {
            try
            {
                IJioFieldMappingDl  jioFieldMappingDl = new JioFieldMappingDl( CompanyId);
                return jioFieldMappingDl.GetJioFieldMappings();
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
