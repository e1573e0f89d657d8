/*
 * Checks one debit-note row before upload and records the outcome on the row itself. Validate
 * reads five columns and appends a message to a running text for each failed check. It then writes
 * that text to StatusComments and either NotStarted or Failed to Status. It replaces the inherited
 * purchase checks rather than extending them, since base.Validate is never called. It reads the
 * original invoice's date and number columns instead of the current invoice's.
 */
using PreProcessorUploader.Validator;
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.PreProcessorUploader.Validator
{
    public class DebitNotesWithInventoryValidator : PurcahseWithInventoryValidator
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                try
                {
                    string statusComments = string.Empty;

                    // ToString on a DBNull cell yields an empty string, so a null cell fails the
                    // blank checks below. A column absent from the table makes the indexer throw,
                    // and that exception lands in the catch blocks.
                    string companyName = row["CompanyName"].ToString().Trim();
                    string invoiceDateString = row["Original_Invoice_Date"].ToString().Trim();
                    string invoiceNumber = row["Original_Invoice_Number"].ToString().Trim();
                    string brokerName = row["Supplier_Name"].ToString().Trim();
                    string totalAmountString = row["Total"].ToString().Trim();

                    if (string.IsNullOrWhiteSpace(companyName))
                    {
                        statusComments = statusComments + "companyName is null, empty or whitespace." + Environment.NewLine;
                    }
                    if (string.IsNullOrWhiteSpace(invoiceDateString))
                    {
                        statusComments = statusComments + "Invoice Date is not at per DD-MMM-YY format.";
                    }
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

                    // Runs even when Total is blank, so a blank total produces two messages: the
                    // blank message and then the invalid-amount message.
                    if (!decimal.TryParse(totalAmountString, out totalAmount))
                    {
                        statusComments = statusComments + "totalAmountString is not a valid amount.";
                    }
                    // Starts at the current time so that a blank date still gives HasValidLicence
                    // a value. When a date is present but fails to parse, TryParse sets parsedDate
                    // to DateTime.MinValue, and that is what the licence check receives.
                    DateTime parsedDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out parsedDate))
                    {
                        statusComments = statusComments + "invoiceDateString is not a valid date";
                    }
                    if (!this.HasValidLicence(parsedDate, "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License."))
                    {
                        statusComments = statusComments + "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License.";
                    }

                    // A row is Failed when any message was appended, for example a blank
                    // CompanyName alone; it is NotStarted only when every check passed.
                    string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                    row["StatusComments"] = statusComments;
                    row["Status"] = status;
                }
                catch (Exception ex)
                {
                    // Logged here and then again by the outer handler before the exception
                    // propagates to the caller.
                    _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                    throw;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the purchase data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
