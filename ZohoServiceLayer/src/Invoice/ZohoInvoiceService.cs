/*
 * Lists invoices and creates invoices or bills for the configured organization by passing URLs and
 * request objects to the base GET and POST methods. The two CreateZohoInvoice overloads post
 * different request types to the same invoices URL. The argument's compile-time type picks the
 * overload and so the JSON shape sent. All methods return raw response text and rethrow after
 * logging.
 */
using System;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using Utility;

namespace ZohoServiceLayer.Invoice
{
    public class ZohoInvoiceService : ZohoBaseService
    {
        /// <summary>
        /// Both URLs are rebuilt on each access from ZohoBooksUrl and the current organization id.
        /// </summary>
        protected string ZohoInvoiceUrl => ZohoBooksUrl + "invoices?organization_id=" + ZohoConfiguration.OrganizationId;

        protected string ZohoBillUrl => ZohoBooksUrl + "bills?organization_id=" + ZohoConfiguration.OrganizationId;

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoInvoiceService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        public string GetZohoInvoices()
        {
            try
            {
                return SendGetRequest(ZohoInvoiceUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Chart Of Accounts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Passes the request object through unchanged; the base method serializes it, logs it at
        /// Info level and posts it.
        /// </summary>
        public string CreateZohoInvoice(CreateInvoiceRequestObject createInvoiceRequestObject)
        {
            try
            {
                return SendPostRequest(ZohoInvoiceUrl, createInvoiceRequestObject);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Zoho Invoice. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Chosen when the argument's compile-time type is
        /// CreateZohoSalesWithInventoryInvoiceRequestObject; it posts to the same URL as the other
        /// overload.
        /// </summary>
        public string CreateZohoInvoice(CreateZohoSalesWithInventoryInvoiceRequestObject createZohoSalesWithInventoryInvoiceRequestObject)
        {
            try
            {
                return SendPostRequest(ZohoInvoiceUrl, createZohoSalesWithInventoryInvoiceRequestObject);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Zoho Invoice. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates a bill, a purchase from a vendor, and returns the raw response.
        /// </summary>
        public string CreateZohoBill(CreateBillRequestObject createBillRequestObject)
        {
            try
            {
                return SendPostRequest(ZohoBillUrl, createBillRequestObject);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Zoho Bill. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
