/*
 * Turns one or more QuickBooks bank register CSV exports into a single list of bank statement
 * entries and passes it to whoever listens for the selection event. The user picks files through
 * the button, or a caller passes paths straight to ImportFiles. Each file is read into a table,
 * and rows whose Date cell is not a date are skipped. If nothing is left, or any step throws, an
 * error box is shown and the form stays open. Otherwise the event is raised once with every row
 * from every file, and the form closes.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    /// <summary>
    /// Reads bank register CSV files exported from QuickBooks (columns Date, Ref No., Payee, Memo,
    /// Payment, Deposit) and hands their rows to the opener as bank statement entries.
    /// </summary>
    public partial class QuickBooksImportBankStatement : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public event EventHandler<ImportBankStatmentEventArgs> QbBankStatmentSelected;

        public QuickBooksImportBankStatement()
        {
            InitializeComponent();
        }

        private void btnSelectFiles_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv", Multiselect = true })
            {
                // The import runs only when the dialog returns OK; cancelling leaves the form as
                // it was.
                if (dialog.ShowDialog(this) == DialogResult.OK) ImportFiles(dialog.FileNames);
            }
        }

        public void ImportFiles(IEnumerable<string> filePaths)
        {
            try
            {
                var entities = new List<BankStatementEntity>();
                foreach (var filePath in filePaths)
                {
                    // A new helper reads each file, and the rows of all files go into one list in
                    // file order.
                    foreach (DataRow row in new CsvDataHelper().ReadExcelData(filePath).Rows)
                    {
                        // Date is parsed with the current culture, which skips headers, totals and
                        // blank lines; a missing Date, Payee, Memo, Payment or Deposit column
                        // throws instead and ends the whole import in the catch block.
                        if (!DateTime.TryParse(Convert.ToString(row["Date"]), CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)) continue;
                        entities.Add(new BankStatementEntity
                        {
                            TransactionDate = date,
                            ReferenceNumber = Convert.ToString(row["Ref No."]),
                            LedgerName = Convert.ToString(row["Payee"]),
                            Narration = Convert.ToString(row["Memo"]),
                            Withdrawal = Amount(row["Payment"]),
                            Deposit = Amount(row["Deposit"])
                        });
                    }
                }
                // Only rows with a valid date count, so a file holding only totals also ends here.
                if (!entities.Any())
                {
                    MessageBox.Show("No Bank Transactions are available.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The event gets all rows at once; if nobody has subscribed, the form still closes
                // and the rows are lost.
                QbBankStatmentSelected?.Invoke(this, new ImportBankStatmentEventArgs(entities));
                Close();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while importing quick books bank statements. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show("Kindly select valid bank statement file.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Blank or non-numeric cells give null instead of zero. With NumberStyles.Number under an
        /// en-US culture, for example, "1,250.50" gives 1250.50.
        /// </summary>
        private static decimal? Amount(object value) => decimal.TryParse(Convert.ToString(value), NumberStyles.Number, CultureInfo.CurrentCulture, out var amount) ? amount : (decimal?)null;
    }
}
