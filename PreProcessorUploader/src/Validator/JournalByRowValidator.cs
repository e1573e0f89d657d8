/*
 * Validates a journal row from its company name, date and optional Control Check value, and
 * applies the licence cutoff to the date. A blank Control Check is allowed, but a value that is
 * present must parse and equal zero. Problems are collected into StatusComments, and Status
 * becomes NotStarted or Failed. Exceptions are logged and rethrown.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class JournalByRowValidator : BaseValidator {
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
			try {
				string error = string.Empty;
				string companyName = row["CompanyName"].ToString().Trim();
				string dateString = row["Date"].ToString().Trim();
				string accountString = row["Voucher_Number"].ToString().Trim();
				string controlString = row["Control Check"].ToString().Trim();

				if (string.IsNullOrWhiteSpace(companyName)) {
					error += "companyName is null, empty or whitespace." + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(dateString)) {
					error += "Date is not at per DD-MMM-YY format.";
				}
				// Rows with a blank Control Check skip both control tests entirely and can still
				// reach NotStarted.
				if (!string.IsNullOrWhiteSpace(controlString)) {
					decimal controlCheck;
					// When parsing fails, controlCheck becomes 0, so a value such as "x" adds only
					// this message and not the zero message. A value such as "2" parses and then
					// fails the zero test.
					if (!decimal.TryParse(controlString, out controlCheck)) {
						error += "controlSpaceCheckString is not a valid amount.";
					}

					if (0 != controlCheck) {
						error += "controlCheck should be 0.";
					}
				}

				DateTime date = DateTime.Now;
				// A blank date keeps DateTime.Now for the licence test, while an unparsable one
				// becomes DateTime.MinValue and always passes the cutoff.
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
