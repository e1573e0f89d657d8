/*
 * Fetches the record for the configured organization id with an authorized GET and returns the raw
 * JSON text, logging and rethrowing any failure.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using log4net;
using Utility;

namespace ZohoServiceLayer.Organization
{
    public class ZohoOrganizationService : ZohoBaseService
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoOrganizationService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        /// <summary>
        /// Rebuilt on each access, so a changed OrganizationId on the shared configuration applies
        /// to the next call.
        /// </summary>
        protected string ZohoOrganizationUrl => ZohoBooksUrl + "organizations?organization_id=" + ZohoConfiguration.OrganizationId;

        public string GetZohoOrganizationDetail()
        {
            try
            {
                return SendGetRequest(ZohoOrganizationUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Currencies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
