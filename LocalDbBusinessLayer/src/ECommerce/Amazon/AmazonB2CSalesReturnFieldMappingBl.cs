/*
 * Passes Amazon B2C sales-return field mappings for one company to
 * AmazonB2CSalesReturnFieldMappingDl. Each of the add, delete and get methods builds its own
 * data-layer object from CompanyId and makes one call on it. Every exception is logged with an
 * operation-specific message and then rethrown unchanged. Apart from the company id and the
 * logger, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.ECommerce.Amazon;
using LocalDbBusinessLayer.Interface.ECommerce.Amazon;
using LocalDbDataLayer.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Amazon
{
    public class AmazonB2CSalesReturnFieldMappingBl : IAmazonB2CSalesReturnFieldMappingBl
    {
        /// <summary>
        /// Passed to every data-layer object built here, so all reads and writes go through one
        /// company id.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// DeclaringType gives this class, so the logger is named after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2CSalesReturnFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }


        /// <summary>
        /// Adds amazonSalesReturn field mapping b2c.
        /// </summary>
        /// <param name="amazonSalesReturnFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2CSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                // Although the local is named amazonB2CFieldMappingDl, it holds an
                // AmazonB2CSalesReturnFieldMappingDl, the sales-return data layer.
                IAmazonB2CSalesReturnFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CSalesReturnFieldMappingDl(CompanyId);
                // The user name is passed through untouched alongside the list.
                amazonB2CFieldMappingDl.AddAmazonB2CSalesReturnFieldMapping(amazonSalesReturnFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // Any exception, including one from the constructor above, is logged first; throw;
                // then keeps its original stack trace.
                _logger.Error("Exception while adding amazonSalesReturn field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazonSalesReturn field mappings b2c.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnFieldMappings()
        {
            try
            {
                IAmazonB2CSalesReturnFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CSalesReturnFieldMappingDl(CompanyId);
                amazonB2CFieldMappingDl.DeleteAmazonB2CSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazonSalesReturn field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazonSalesReturn field mappings b2c.
        /// </summary>
        /// <returns></returns>
        public List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings()
        {
            try
            {
                IAmazonB2CSalesReturnFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CSalesReturnFieldMappingDl(CompanyId);
                // The data layer's list is returned without copying or filtering.
                return amazonB2CFieldMappingDl.GetAmazonB2CSalesReturnFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazonSalesReturn field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
