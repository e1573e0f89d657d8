/*
 * Checks one sales row the same way purchase rows are checked, reading Customer_Name in place of
 * Supplier_Name. A blank company, invoice date, customer or total adds a message, as do an
 * unparseable total or invoice date and a failed licence check. Any message marks the row Failed,
 * otherwise NotStarted. Invoice_Number is read, so the column must exist, but its value is not
 * checked here.
 */
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator
{
    public class SalesValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                // A DBNull cell becomes an empty string and so counts as blank.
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
                if (string.IsNullOrWhiteSpace(brokerName))
                {
                    statusComments = statusComments + "partyName is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(totalAmountString))
                {
                    statusComments = statusComments + "totalAmountString is null, empty or whitespace." + Environment.NewLine;
                }
                decimal totalAmount;

                // A blank Total also fails this parse, producing a second message for the same
                // field.
                if (!decimal.TryParse(totalAmountString, out totalAmount))
                {
                    statusComments = statusComments + "totalAmountString is not a valid amount.";
                }

                // If the date is blank, this stays at the current time; if it fails to parse, it
                // becomes DateTime.MinValue. Either value is passed on to the licence check.
                DateTime parsedDate = DateTime.Now;
                if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out parsedDate))
                {
                    statusComments = statusComments + "invoiceDateString is not a valid date";
                }
                if (!this.HasValidLicence(parsedDate, "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License."))
                {
                    statusComments = statusComments + "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License.";
                }

                // For example, a blank Customer_Name with all else valid gives one message and
                // Status Failed.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the sales data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
