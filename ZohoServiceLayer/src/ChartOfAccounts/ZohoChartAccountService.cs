/*
 * Reads and writes one organization's chart of accounts, tax settings and opening balances through
 * the GET, POST and PUT methods of the base service. The read methods return raw JSON text, and
 * AddZohoLedgers returns the parsed reply and rethrows on failure. AddZohoChartOfAccounts and
 * UpdateZohoOpeningBalance instead absorb failures and record the outcome in a caller's DataRow.
 * That row must have Status and StatusComments columns.
 */
using System;
using System.Data;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using Utility;
using Newtonsoft.Json;
using ZohoResponseEntity;

namespace ZohoServiceLayer.ChartOfAccounts
{
    public class ZohoChartAccountService : ZohoBaseService
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public ZohoChartAccountService(IZohoConfiguration zohoConfiguration) : base(zohoConfiguration)
        {
        }

        protected string NewZohoChartOfAccountUrl => ZohoBooksUrl + "chartofaccounts";
        protected string ZohoChartOfAccountUrl => ZohoBooksUrl + "chartofaccounts?organization_id=" + ZohoConfiguration.OrganizationId;

        protected string ZohoGetTaxLedgersUrl => ZohoBooksUrl + "settings/taxes?organization_id=" + ZohoConfiguration.OrganizationId;

        protected string UpdateZohoChartOfAccountOpeningBalanceUrl => ZohoBooksUrl + "settings/openingbalances?organization_id=" + ZohoConfiguration.OrganizationId;

        public string GetZohoChartOfAccounts()
        {
            try
            {
                return SendGetRequest(ZohoChartOfAccountUrl);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Zoho Chart Of Accounts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Posts one account, judges the reply and writes the outcome into row instead of throwing.
        /// Success needs code 0 and the message 'The account has been created.' ignoring case. Any
        /// other reply is still returned but marked Failed with its message. On an exception the
        /// row gets the error detail plus the request JSON, and null is returned.
        /// </summary>
        public CreateLedgerResponseObject AddZohoChartOfAccounts(ChartOfAccountsRequestObject chartOfAccountsRequestObject, DataRow row)
        {
            try
            {
                CreateLedgerResponseObject createChartOfAccountResponseRootobject = JsonConvert.DeserializeObject<CreateLedgerResponseObject>(SendPostRequest(ZohoChartOfAccountUrl, chartOfAccountsRequestObject));

                // Example: a reply with code 0 but the message 'Account created' gives isSuccess
                // false, so the row reads Failed.
                var isSuccess = createChartOfAccountResponseRootobject != null && 0.Equals(createChartOfAccountResponseRootobject.code) && "The account has been created.".Equals(createChartOfAccountResponseRootobject.message, StringComparison.InvariantCultureIgnoreCase);

                // If deserialization yields null, this read throws, which sends control to the
                // catch block and marks the row Failed.
                row["StatusComments"] = createChartOfAccountResponseRootobject.message;
                row["Status"] =   isSuccess ? "Success" : "Failed";

                return createChartOfAccountResponseRootobject;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zoho Chart Of Accounts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                row["StatusComments"] = ExceptionUtility.GetExceptionDetail(ex) + " Request: " + JsonConvert.SerializeObject(chartOfAccountsRequestObject);
                row["Status"] = "Failed";
                return null;
            }
        }

        /// <summary>
        /// Posts to the same endpoint as AddZohoChartOfAccounts but leaves judging the reply to the
        /// caller and rethrows on failure.
        /// </summary>
        public CreateLedgerResponseObject AddZohoLedgers(CreateLedgerRequestObject createLedgerRequestObject)
        {
            try
            {
                return JsonConvert.DeserializeObject<CreateLedgerResponseObject>(SendPostRequest(ZohoChartOfAccountUrl, createLedgerRequestObject));
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zoho ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sends the opening balances with PUT and records the outcome in row. Success needs code 0
        /// and the message 'The opening balances are saved!' ignoring case. Exceptions are not
        /// rethrown: the row gets the error detail and the request JSON.
        /// </summary>
        public void UpdateZohoOpeningBalance(UpdateOpeningBalanceRequestRootObject updateOpeningBalanceRequestRootObject, DataRow row)
        {
            try
            {
                UpdateOpeningBalanceResponseRootobject updateOpeningBalanceResponseObject = JsonConvert.DeserializeObject<UpdateOpeningBalanceResponseRootobject>(SendPutRequest(UpdateZohoChartOfAccountOpeningBalanceUrl, updateOpeningBalanceRequestRootObject));

                var isSuccess = updateOpeningBalanceResponseObject != null && 0.Equals(updateOpeningBalanceResponseObject.code) && "The opening balances are saved!".Equals(updateOpeningBalanceResponseObject.message, StringComparison.InvariantCultureIgnoreCase);

                row["StatusComments"] = updateOpeningBalanceResponseObject.message;
                row["Status"] = isSuccess ? "Success" : "Failed";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Zoho opening balance. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                row["StatusComments"] = ExceptionUtility.GetExceptionDetail(ex) + " Request: " + JsonConvert.SerializeObject(updateOpeningBalanceRequestRootObject);
                row["Status"] = "Failed";
            }
        }

        /// <summary>
        /// A failed request is logged three times before it is rethrown: by the base GET method, by
        /// the inner catch and by the outer catch.
        /// </summary>
        public string GetZohoTaxLedgers()
        {
            try
            {
                try
                {
                    return SendGetRequest(ZohoGetTaxLedgersUrl);
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception while getting Zoho Chart Of Accounts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                    throw;
                }
            }
            catch (Exception ex)
            {

                _logger.Error("Exception while getting Zoho Tax Accounts. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
