/*
 * Validates one purchase invoice row from its CompanyName, Invoice_Date, Invoice_Number,
 * Supplier_Name and Total columns, and checks the invoice date against the licence cutoff. All
 * failures are collected into one text that goes to StatusComments. Status becomes NotStarted when
 * that text is empty or Failed otherwise, and any exception is logged and rethrown.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class Gstr2BPurchaseValidator : BaseValidator {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
            try {
                string error = string.Empty;
				// Every value, including the company name, is read from the row and trimmed, so
				// entityMetadata is unused by these checks.
				string companyName = row["CompanyName"].ToString().Trim();
				string invoiceDateString = row["Invoice_Date"].ToString().Trim();
				string invoiceNumber = row["Invoice_Number"].ToString().Trim();
				string partyName = row["Supplier_Name"].ToString().Trim();
				string totalString = row["Total"].ToString().Trim();

				if (string.IsNullOrWhiteSpace(companyName)) {
                    error += "companyName is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(invoiceDateString)) {
                    // Unlike most messages here, this one ends without a line break, so whatever
                    // message follows it runs on directly.
                    error += "Invoice Date is not at per DD-MMM-YY format.";
                }
                if (string.IsNullOrWhiteSpace(invoiceNumber)) {
                    error += "invoiceNumber is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(partyName)) {
                    error += "partyName is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(totalString)) {
                    error += "totalAmountString is null, empty or whitespace." + Environment.NewLine;
                }

                decimal totalAmount;
				// TryParse fails on an empty string as well, so a blank Total adds this message
				// after the empty-field one.
				if (!decimal.TryParse(totalString, out totalAmount)) {
					error += "totalAmountString is not a valid amount.";
				}

				DateTime invoiceDate = DateTime.Now;
				// With a blank date the parse is skipped and DateTime.Now is checked against the
				// cutoff. With an unparsable date, DateTime.MinValue is checked and always passes,
				// leaving only the date message.
				if (!string.IsNullOrWhiteSpace(invoiceDateString) && !DateTime.TryParse(invoiceDateString, out invoiceDate)) {
					error += "invoiceDateString is not a valid date";
				}

				if (!HasValidLicence(invoiceDate, "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.")) {
					error += "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.";
				}

				string newStatus = string.IsNullOrWhiteSpace(error) ? "NotStarted" : "Failed";
				row["StatusComments"] = error;
				row["Status"] = newStatus;
			} catch (System.Exception ex) {
				_logger.Error(($"Exception while validating the cash data. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
				throw;
			}
        }
    }
}
