/*
 * Lists and creates contacts of the configured organization through one endpoint, using GET for
 * the list and POST with a JSON body for creation. Both return the raw response text unparsed, and
 * failures are logged and rethrown.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using Utility;

namespace ZohoServiceLayer.Contacts
{
    public class ZohoContactService : ZohoBaseService
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoContactService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        /// <summary>
        /// The organization id sits in the query string, so the creating POST targets the same URL
        /// as the listing GET.
        /// </summary>
        protected string ZohoContactsUrl => ZohoBooksUrl + "contacts?organization_id=" + ZohoConfiguration.OrganizationId;

        public string GetZohoContacts()
        {
            try
            {
                return SendGetRequest(ZohoContactsUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Contacts. Exception: " + ExceptionUtility.GetExceptionDetail( ex));
                throw;
            }
        }

        public string CreateZohoContact(CreateNewContactRequestObject createNewContactRequestObject)
        {
            try
            {
                return SendPostRequest(ZohoContactsUrl, createNewContactRequestObject);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Zoho Contacts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
