/*
 * Fills in the credit and debit account columns of a cash row before upload. It pairs the row's
 * Ledger_Name with the bank name from the metadata given to the constructor, and the transaction
 * type decides which side each one goes on. Any exception is logged and then rethrown to the
 * caller.
 */
using BusinessEntity.Interface;
using System.Data;
using System.Linq;
using System.Reflection;

using log4net;

using PreProcessorUploader.Interface;

namespace PreProcessorUploader {
    public class CashPreProcessorUploader : IPreProcessorUploader {
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public CashPreProcessorUploader(IEntityMetadata entityMetadata) {
			this.EntityMetadata = entityMetadata;
		}

		public IEntityMetadata EntityMetadata { get; set; }

		public void Process(DataRow row) {
			try {
				// Rows from tables without a TransactionType column, and every row when no
				// metadata was set, pass through unchanged.
				if (row.Table.Columns.Contains("TransactionType") && this.EntityMetadata != null) {
					// Matching is exact and case-sensitive, so "receipt" or "Contra" fall through
					// to the Payment test and, failing that too, leave both account columns
					// untouched.
					if ("Receipt".Equals(row["TransactionType"].ToString()) || "CONTRA".Equals(row["TransactionType"].ToString())) {
						row["CreditAccount"] = row["Ledger_Name"].ToString();
						row["DebitAccount"] = this.EntityMetadata.BankName;
					} else if ("Payment".Equals(row["TransactionType"].ToString())) {
						row["CreditAccount"] = this.EntityMetadata.BankName;
						row["DebitAccount"] = row["Ledger_Name"].ToString();
					}
				}
			} catch (System.Exception ex) {
				_logger.Error(($"Exception while preupload processing. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
				throw;
			}
		}
    }
}
