/*
 * Manages Meesho B2C field mappings for one company through MeeshoB2CFieldMappingDl. Both
 * CompanyId and IsSalesReturn are passed to each data-layer object, so one instance only ever
 * works with one of the two mapping sets. Add, delete and get each create a new data-layer object
 * and make a single call. Failures are logged and rethrown.
 */
using BusinessEntity.ECommerce.Meesho;
using LocalDbBusinessLayer.Interface.ECommerce.Meesho;
using LocalDbDataLayer.ECommerce.Meesho;
using LocalDbDataLayer.Interface.ECommerce.Meesho;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Meesho
{
    public class MeeshoB2CFieldMappingBl : IMeeshoB2CFieldMappingBl
    {
        /// <summary>
        /// Fixed at construction and combined with IsSalesReturn to scope every data-layer object.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Because this runs inside the constructor, DeclaringType gives this class as the logger
        /// name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Whether this instance keeps the sales return import's field mappings rather than the sales import's.</summary>
        public bool IsSalesReturn { get; }

        /// <summary>
        /// With no second argument, isSalesReturn defaults to false, so the instance works on the
        /// sales mappings.
        /// </summary>
        public MeeshoB2CFieldMappingBl(Guid companyId, bool isSalesReturn = false)
        {
            CompanyId = companyId;
            IsSalesReturn = isSalesReturn;
        }

        /// <summary>
        /// The data layer receives the list and user name untouched, together with the
        /// IsSalesReturn flag that selects which mapping set is written.
        /// </summary>
        public void AddMeeshoB2CFieldMapping(List<MeeshoFieldMapping> meeshoFieldMappings, string userName)
        {
            try
            {
                IMeeshoB2CFieldMappingDl dl = new MeeshoB2CFieldMappingDl(CompanyId, IsSalesReturn);
                dl.AddMeeshoB2CFieldMapping(meeshoFieldMappings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding Meesho field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // A bare throw rethrows the same exception, keeping its stack trace.
                throw;
            }
        }

        public void DeleteMeeshoB2CFieldMappings()
        {
            try
            {
                IMeeshoB2CFieldMappingDl dl = new MeeshoB2CFieldMappingDl(CompanyId, IsSalesReturn);
                dl.DeleteMeeshoB2CFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting Meesho field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns only the mapping set selected by IsSalesReturn. To read the other set, create a
        /// second instance with the opposite flag.
        /// </summary>
        public List<MeeshoFieldMapping> GetMeeshoB2CFieldMappings()
        {
            try
            {
                IMeeshoB2CFieldMappingDl dl = new MeeshoB2CFieldMappingDl(CompanyId, IsSalesReturn);
                return dl.GetMeeshoB2CFieldMappings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Meesho field mapping B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
