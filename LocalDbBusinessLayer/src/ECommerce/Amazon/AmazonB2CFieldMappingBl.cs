/*
 * Passes Amazon B2C field mappings for one company to the data layer. Each method creates a new
 * AmazonB2CFieldMappingDl from CompanyId and makes one call: add with a user name, delete, or get.
 * Any exception is logged with an operation-specific message and rethrown unchanged. Only the
 * company id and logger persist between calls, so this class imposes no call order.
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
    public class AmazonB2CFieldMappingBl : IAmazonB2CFieldMappingBl
    {
        /// <summary>
        /// Given to every data-layer object this class creates, so an instance is bound to a single
        /// company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Resolves to this class's type, naming the log4net logger after it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AmazonB2CFieldMappingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Adds amazon b2c field mapping.
        /// </summary>
        /// <param name="amazonFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2CFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                // A fresh data-layer object per call means nothing is carried over from earlier
                // calls on this instance.
                IAmazonB2CFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CFieldMappingDl(CompanyId);
                amazonB2CFieldMappingDl.AddAmazonB2CFieldMapping(amazonFieldMappings, userName);
            }
            catch (Exception exception)
            {
                // The bare throw rethrows the same exception with its stack trace intact after the
                // detail is logged.
                _logger.Error("Exception while adding amazon field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Deletes amazon b2c field mappings.
        /// </summary>
        public void DeleteAmazonB2CFieldMappings()
        {
            try
            {
                IAmazonB2CFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CFieldMappingDl(CompanyId);
                amazonB2CFieldMappingDl.DeleteAmazonB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }

        /// <summary>
        /// Gets amazon b2c field mappings.
        /// </summary>
        /// <returns></returns>
        public List<AmazonFieldMapping> GetAmazonB2CFieldMappings()
        {
            try
            {
                IAmazonB2CFieldMappingDl amazonB2CFieldMappingDl = new AmazonB2CFieldMappingDl(CompanyId);
                return amazonB2CFieldMappingDl.GetAmazonB2CFieldMappings();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon field mapping B2C. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception)); throw;
            }
        }
    }
}
