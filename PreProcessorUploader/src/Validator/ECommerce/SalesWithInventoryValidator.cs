/*
 * Validates one e-commerce sales-with-inventory row and stamps the result on it. It replaces the
 * SalesValidator checks without calling them, adding an invoice-number check and an Order_Date
 * check. Required fields must be non-blank, Total must parse as a decimal, any present date must
 * parse, and the invoice date must pass the licence check. Failures accumulate in one message
 * text; Status becomes Failed if there is any, otherwise NotStarted.
 */
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator.ECommerce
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

                    // A DBNull cell reads as an empty string, and a column the table lacks makes
                    // the indexer throw into the catch blocks.
                    string companyName = row["CompanyName"].ToString().Trim();
                    string invoiceDateString = row["Invoice_Date"].ToString().Trim();
                    // Order_Date is optional: unlike Invoice_Date it has no blank check, so only a
                    // non-blank value that fails to parse is reported.
                    string orderDateString = row["Order_Date"].ToString().Trim();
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

                    // Also runs on a blank Total, so that case yields both the blank message and
                    // the invalid-amount message.
                    if (!decimal.TryParse(totalAmountString, out totalAmount))
                    {
                        statusComments = statusComments + "totalAmountString is not a valid amount.";
                    }

                    // A blank invoice date leaves this at the current time. A present but
                    // unparseable one is set by TryParse to DateTime.MinValue, which is then
                    // passed to HasValidLicence.
                    DateTime parsedDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out parsedDate))
                    {
                        statusComments = statusComments + "invoiceDateString is not a valid date";
                    }

                    DateTime parsedorderDate = DateTime.Now;
                    if (!string.IsNullOrWhiteSpace(orderDateString) && !DateTime.TryParse(orderDateString, out parsedorderDate))
                    {
                        statusComments = statusComments + "orderDateString is not a valid date";
                    }
                    // Only the invoice date drives the licence check; the order date plays no part
                    // in it.
                    if (!this.HasValidLicence(parsedDate, "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License."))
                    {
                        statusComments = statusComments + "PririRa Setup has expired. Kindly Contact on support@vendor.example to Buy / Renew License.";
                    }

                    // For example, Total 'abc' with everything else valid gives one message and
                    // Failed.
                    string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                    row["StatusComments"] = statusComments;
                    row["Status"] = status;
                }
                catch (Exception ex)
                {
                    // An exception is logged here, then logged again by the outer handler, then
                    // propagates.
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
