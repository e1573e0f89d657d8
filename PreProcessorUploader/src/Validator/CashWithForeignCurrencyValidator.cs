/*
 * Checks one cash row whose amounts are held in the LocalDebitAmount and LocalCreditAmount
 * columns. It requires a company name, date, ledger name, transaction type and at least one usable
 * local amount, and it requires the date to be within the licence cutoff. All problems are
 * collected into one text that is written to StatusComments, and Status becomes NotStarted when
 * that text is empty or Failed otherwise. Any exception, such as a missing column, is logged and
 * rethrown.
 */
using System;
using System.Data;
using System.Reflection;

using PreProcessorUploader.Validator.Interface;

using log4net;
using BusinessEntity.Interface;

namespace PreProcessorUploader.Validator {
    public class CashWithForeignCurrencyValidator : BaseValidator {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
            try {
				string error = string.Empty;
				// Reads the company name from the metadata rather than the row, so a null
				// entityMetadata throws here and is caught below.
				string companyName = entityMetadata.CompanyName;
				string dateString = row["Date"].ToString().Trim();
				string partyName = row["Ledger_Name"].ToString().Trim();
				string localDebitAmountString = row["LocalDebitAmount"].ToString().Trim();
				string localCreditAmountString = row["LocalCreditAmount"].ToString().Trim();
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
				if ((string.IsNullOrWhiteSpace(localDebitAmountString) && string.IsNullOrWhiteSpace(localCreditAmountString)) ||
					("0".Equals(localDebitAmountString) && "0".Equals(localCreditAmountString))) {
					error += "localCreditAmountString and localCreditAmountString is not valid. " + Environment.NewLine;
				}
				if (string.IsNullOrWhiteSpace(transactionType)) {
					error += "transactionType is null, empty or whitespace." + Environment.NewLine;
				}

				DateTime dateTime = DateTime.Now;
				// On a failed parse TryParse leaves dateTime at DateTime.MinValue, which is always
				// within the cutoff, so only the date message is added.
				if (!DateTime.TryParse(dateString, out dateTime)) {
					error += "dateString is not a valid date";
				}

				if (!HasValidLicence(dateTime, "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.")) {
					error += "PririRa Setup has expired. Kindly Contact on support@pririra.com to Buy / Renew License.";
				}

				// A blank local amount is skipped rather than parsed, so one side may be empty. An
				// empty debit with a credit of "150" passes both checks.
				if (!string.IsNullOrWhiteSpace(localDebitAmountString)) {
					decimal localDebitAmount = 0;
					if (!decimal.TryParse(localDebitAmountString, out localDebitAmount)) {
						error += "localDebitAmountString is not a valid amount.";
					}
				}

				if (!string.IsNullOrWhiteSpace(localCreditAmountString)) {
					decimal localCreditAmount = 0;
					if (!decimal.TryParse(localCreditAmountString, out localCreditAmount)) {
						error += "localCreditAmountString is not a valid amount.";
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
