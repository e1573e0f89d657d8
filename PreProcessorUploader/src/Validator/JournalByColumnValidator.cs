/*
 * Validates a journal row whose Control Check column must be present, numeric and zero, together
 * with a company name and a date within the licence cutoff. Every failed check appends a message.
 * The combined text goes to StatusComments, and Status is NotStarted when it is empty or Failed
 * otherwise. Exceptions are logged and rethrown.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class JournalByColumnValidator : BaseValidator {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
            try {
				string error = string.Empty;
				string companyName = row["CompanyName"].ToString().Trim();
				string dateString = row["Date"].ToString().Trim();
				string controlString = row["Control Check"].ToString().Trim();

				if (string.IsNullOrWhiteSpace(companyName)) {
					error += "companyName is null, empty or whitespace." + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(dateString)) {
					error += "Date is not at per DD-MMM-YY format.";
				}
				if (string.IsNullOrWhiteSpace(controlString)) {
					error += "controlSpaceCheckString is null, empty or whitespace." + Environment.NewLine;
				}

				decimal controlCheck;
				// A failed parse sets controlCheck to 0, so "abc" adds only this message and not
				// the zero message below. A blank value adds this message after the empty-field
				// one.
				if (!decimal.TryParse(controlString, out controlCheck)) {
					error += "controlSpaceCheckString is not a valid amount.";
				}

				// The comparison is numeric, so "0.00" passes while "0.01" or "-5" adds this
				// message.
				if (0 != controlCheck) {
					error += "controlCheck should be 0.";
				}

				DateTime date = DateTime.Now;
				// A blank date leaves DateTime.Now for the licence test. An unparsable date leaves
				// DateTime.MinValue, which always passes the cutoff.
				if (!string.IsNullOrWhiteSpace(dateString) && !DateTime.TryParse(dateString, out date)) {
					error += "dateString is not a valid date";
				}

				if (!HasValidLicence(date, "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.")) {
					error += "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.";
				}

				string newStatus = string.IsNullOrWhiteSpace(error) ? "NotStarted" : "Failed";
				row["StatusComments"] = error;
				row["Status"] = newStatus;
			} catch (System.Exception ex) {
				_logger.Error(($"Exception while validating the sales data. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
				throw;
			}
		}
    }
}
