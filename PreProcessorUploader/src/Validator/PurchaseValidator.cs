/*
 * Checks one purchase row and records the verdict in the row's StatusComments and Status columns.
 * Company, invoice date, invoice number, supplier and total must be non-blank, and Total must
 * parse as a decimal. A present invoice date must parse, and the licence check must pass for that
 * date. Each failure appends a message, and any message makes the row Failed, otherwise
 * NotStarted.
 */
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator
{
    public class PurchaseValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                // DBNull cells turn into empty strings here, so they fail the blank checks; a
                // missing column throws from the indexer.
                string companyName = row["CompanyName"].ToString().Trim();
                string invoiceDateString = row["Invoice_Date"].ToString().Trim();
                string invoiceNumber = row["Invoice_Number"].ToString().Trim();
                string brokerName = row["Supplier_Name"].ToString().Trim();
                string totalAmountString = row["Total"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(companyName))
                {
                    statusComments = statusComments + "companyName is null, empty or whitespace." + Environment.NewLine;
                }
                // This message has no trailing newline, so the next message starts on the same
                // line.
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

                // decimal.TryParse uses the current culture and rejects an empty string, so a
                // blank Total is reported twice.
                if (!decimal.TryParse(totalAmountString, out totalAmount))
                {
                    statusComments = statusComments + "totalAmountString is not a valid amount.";
                }
                // The current time is the fallback when the date is blank. On a failed parse,
                // TryParse leaves DateTime.MinValue instead, and either value goes to
                // HasValidLicence.
                DateTime parsedDate = DateTime.Now;
                if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out parsedDate))
                {
                    statusComments = statusComments + "invoiceDateString is not a valid date";
                }
                if (!this.HasValidLicence(parsedDate, "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License."))
                {
                    statusComments = statusComments + "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License.";
                }
                // Example: all fields valid and the licence check passing leave StatusComments
                // empty and Status NotStarted.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
