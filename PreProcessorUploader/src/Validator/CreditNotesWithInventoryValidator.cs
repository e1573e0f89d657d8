/*
 * Validates a credit note row with inventory against its original invoice. It requires a company
 * name, the original invoice date and number, a customer name and a parsable total, and it applies
 * the licence cutoff to the original invoice date. Problems are gathered into StatusComments, and
 * Status is set to NotStarted or Failed. These checks replace the parent's, since base.Validate is
 * never called.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class CreditNotesWithInventoryValidator : SalesWithInventoryValidator {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
			try {
				try {
					string error = string.Empty;
					// Company name is read from the row, so these checks never use entityMetadata.
					string companyName = row["CompanyName"].ToString().Trim();
					string originalInvoiceDateString = row["Original_Invoice_Date"].ToString().Trim();
					string originalInvoiceNumber = row["Original_Invoice_Number"].ToString().Trim();
					string customerName = row["Customer_Name"].ToString().Trim();
					string totalString = row["Total"].ToString().Trim();

					if (string.IsNullOrWhiteSpace(companyName)) {
						error += "companyName is null, empty or whitespace." + Environment.NewLine;
					}
					if (string.IsNullOrWhiteSpace(originalInvoiceDateString)) {
						error += "Invoice Date is not at per DD-MMM-YY format.";
					}
					if (string.IsNullOrWhiteSpace(originalInvoiceNumber)) {
						error += "invoiceNumber is null, empty or whitespace." + Environment.NewLine;
					}
					if (string.IsNullOrWhiteSpace(customerName)) {
						error += "partyName is null, empty or whitespace." + Environment.NewLine;
					}
					if (string.IsNullOrWhiteSpace(totalString)) {
						error += "totalAmountString is null, empty or whitespace." + Environment.NewLine;
					}

					decimal totalAmount;
					// An empty total adds both the empty-field message and this one, because
					// TryParse also fails on an empty string.
					if (!decimal.TryParse(totalString, out totalAmount)) {
						error += "totalAmountString is not a valid amount.";
					}

					DateTime originalInvoiceDate = DateTime.Now;
					// When the date is blank the parse is skipped and DateTime.Now stays in place,
					// so the licence test then compares the current time with the cutoff. When the
					// parse fails, the value becomes DateTime.MinValue and always passes the
					// cutoff.
					if (!string.IsNullOrWhiteSpace(originalInvoiceDateString) && !DateTime.TryParse(originalInvoiceDateString, out originalInvoiceDate)) {
						error += "invoiceDateString is not a valid date";
					}

					if (!HasValidLicence(originalInvoiceDate, "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.")) {
						error += "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.";
					}

					string newStatus = string.IsNullOrWhiteSpace(error) ? "NotStarted" : "Failed";
					row["StatusComments"] = error;
					row["Status"] = newStatus;
				} catch (System.Exception ex) {
					_logger.Error(($"Exception while validating the credit notes with inventory data. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
					throw;
				}
			} catch (System.Exception ex) {
				_logger.Error(($"Exception while validating the credit notes with inventory data. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
				throw;
			}
		}
	}
}
