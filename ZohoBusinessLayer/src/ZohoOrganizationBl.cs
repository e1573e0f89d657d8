/*
 * Fetches organization detail by building a ZohoOrganizationService from the given configuration,
 * taking the string it returns and deserializing it with Json.NET into an OrganizationObject. Any
 * failure in either step is logged with full exception detail, then rethrown to the caller.
 */
using System;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using Newtonsoft.Json;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer;
using ZohoServiceLayer.Organization;

namespace ZohoBusinessLayer
{
    public class ZohoOrganizationBl : IZohoOrganizationBl
    {
        /// <summary>
        /// Logger named after the declaring type, found by reflection so the type name is not
        /// hard-coded.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            .DeclaringType);
        public OrganizationObject GetZohoOrganizationDetail(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // A new service is built on every call, so nothing is kept between calls.
                var zohoOrganizationService = new ZohoOrganizationService(zohoConfiguration);
                return JsonConvert.DeserializeObject<OrganizationObject>(
                    zohoOrganizationService.GetZohoOrganizationDetail());
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting zoho organization detail. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw keeps the original stack trace, so callers still see where the
                // service or deserialization failed.
                throw;
            }
        }
    }
}
