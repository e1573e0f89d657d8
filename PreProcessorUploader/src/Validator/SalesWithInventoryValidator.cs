/*
 * Validates one sales-with-inventory row and writes the verdict back into it. It overrides
 * SalesValidator without calling base, repeating its checks and adding one that requires
 * Invoice_Number to be non-blank. Failed checks append to one message text that goes to
 * StatusComments. Status is set to Failed when that text is non-blank, otherwise NotStarted.
 */
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator
{
    public class SalesWithInventoryValidator : SalesValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                try
                {
                    string statusComments = string.Empty;

                    // DBNull cells read as empty strings; a missing column throws from the indexer
                    // and is handled by the catch blocks.
                    string companyName = row["CompanyName"].ToString().Trim();
                    string invoiceDateString = row["Invoice_Date"].ToString().Trim();
                    string invoiceNumber = row["Invoice_Number"].ToString().Trim();
                    string brokerName = row["Customer_Name"].ToString().Trim();
                    string totalAmountString = row["Total"].ToString().Trim();

                    if (string.IsNullOrWhiteSpace(companyName))
                    {
                        statusComments = statusComments + "companyName is null, empty or whitespace." + Environment.NewLine;
                    }
                    if (string.IsNullOrWhiteSpace(invoiceDateString))
                    {
                        statusComments = statusComments + "Invoice Date is not at per DD-MMM-YY format.";
                    }
                    // This check is what distinguishes this override from SalesValidator.
                    if (string.IsNullOrWhiteSpace(invoiceNumber))
                    {
                        statusComments = statusComments + "invoiceNumber is null, empty or whitespace." + Environment.NewLine;
                    }
                    if (string.IsNullOrWhiteSpace(brokerName))
                    {
                        statusComments = statusComments + "partyName is null, empty or whitespace." + Environment.NewLine;
                    }
                    if (string.IsNullOrWhiteSpace(totalAmountString))
                    {
                        statusComments = statusComments + "totalAmountString is null, empty or whitespace." + Environment.NewLine;
                    }
                    decimal totalAmount;

                    // A blank Total fails here too, so it yields two messages.
                    if (!decimal.TryParse(totalAmountString, out totalAmount))
                    {
                        statusComments = statusComments + "totalAmountString is not a valid amount.";
                    }

                    // A blank date keeps the current time, while an unparseable one leaves
                    // DateTime.MinValue from TryParse; that value is what HasValidLicence checks.
                    DateTime parsedDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out parsedDate))
                    {
                        statusComments = statusComments + "invoiceDateString is not a valid date";
                    }
                    if (!this.HasValidLicence(parsedDate, "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License."))
                    {
                        statusComments = statusComments + "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License.";
                    }

                    // Example: a blank CompanyName and an invalid date give two messages and
                    // Status Failed.
                    string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                    row["StatusComments"] = statusComments;
                    row["Status"] = status;
                }
                catch (Exception ex)
                {
                    // Logged by both this and the outer handler before the exception reaches the
                    // caller.
                    _logger.Error("Exception while validating the sales data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                    throw;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the sales data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
