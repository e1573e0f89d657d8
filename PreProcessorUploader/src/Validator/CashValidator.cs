/*
 * Checks one cash row for a company name, date, ledger name, transaction type and at least one
 * usable amount, and checks that the date is within the licence cutoff. Every problem found is
 * appended to one error text instead of stopping at the first. That text is written to
 * StatusComments, and Status becomes NotStarted when nothing was found or Failed otherwise. Any
 * exception, such as a missing column, is logged and rethrown.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class CashValidator : BaseValidator {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
            try {
				string error = string.Empty;
				// The company name comes from the metadata, not the row, so a null entityMetadata
				// throws here and goes to the catch.
				string companyName = entityMetadata.CompanyName;
				string dateString = row["Date"].ToString().Trim();
				string partyName = row["Ledger_Name"].ToString().Trim();
				string debitAmountString = row["DebitAmount"].ToString().Trim();
				string creditAmountString = row["CreditAmount"].ToString().Trim();
				string transactionType = row["TransactionType"].ToString().Trim();

				if (string.IsNullOrWhiteSpace(companyName)) {
					error += "companyName is null, empty or whitespace." + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(dateString)) {
					error += "dateString is null, empty or whitespace." + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(partyName)) {
					error += "partyName is null, empty or whitespace." + Environment.NewLine;
				}
				if ((string.IsNullOrWhiteSpace(debitAmountString) && string.IsNullOrWhiteSpace(creditAmountString)) ||
					("0".Equals(debitAmountString) && "0".Equals(creditAmountString))) {
					error += "debitAmountString and creditAmountString is not valid. " + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(transactionType)) {
					error += "transactionType is null, empty or whitespace." + Environment.NewLine;
				}

				DateTime dateTime = DateTime.Now;
				// A failed parse sets dateTime to DateTime.MinValue, so an unparsable date adds
				// only this message and never the licence one.
				if (!DateTime.TryParse(dateString, out dateTime)) {
					error += "dateString is not a valid date";
				}

				if (!HasValidLicence(dateTime, "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.")) {
					error += "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.";
				}

				// Each amount is parsed only when present, so one blank column is accepted as long
				// as the other one has a value.
				if (!string.IsNullOrWhiteSpace(debitAmountString)) {
					decimal debitAmount = 0;
					if (!decimal.TryParse(debitAmountString, out debitAmount)) {
						error += "debitAmountString is not a valid amount.";
					}
				}

				if (!string.IsNullOrWhiteSpace(creditAmountString)) {
					decimal creditAmount = 0;
					if (!decimal.TryParse(creditAmountString, out creditAmount)) {
						error += "creditAmountString is not a valid amount.";
					}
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
