/*
 * Converts a Bank of Baroda statement file (.xls, .xlsx or .csv) into BankStatementEntity records.
 * GetBankStatementEntities first calls GetDataTableForBoBFile, which drops unused columns, folds
 * the label column into its neighbour, discards rows above the "Date" header row and renames
 * columns from that header. It then reads each row by header name until it reaches a blank date,
 * skipping rows dated before the configured start unless all data is requested. Errors are logged
 * and rethrown, and an "Invalid file signature." message is mapped to
 * InvalidExcelFileSignatureException.
 */
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Interface;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix.Tally.Bank.Stratergy
{
    public class BankOfBarodaSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Supplies UploadAllData and FromDateTime, which are read for every row to decide whether
        /// that row is imported.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public BankOfBarodaSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Returns one entity per kept transaction row, in file order; the per-bank column names
        /// below must match the header text produced by GetDataTableForBoBFile exactly.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var boBBankDataTable = GetDataTableForBoBFile(bankStatementFilePath);

                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow boBBankDataRow in boBBankDataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    //check for the blank date values. if blank then break from the loop because there are no data.
                    if (string.IsNullOrWhiteSpace(boBBankDataRow["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the Bank Of Baroda bank file for processing.");
                        break;
                    }

                    // Convert.ToDateTime parses with the current culture, so a non-blank cell that
                    // is not a date throws FormatException, and the general catch aborts the whole
                    // import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(boBBankDataRow["Date"].ToString());

                    // A row is kept when all data is requested or when its date is not earlier
                    // than FromDateTime. For example, with FromDateTime set to midnight on 1
                    // April, a 31 March row is skipped and a 1 April row is kept. Skipped rows do
                    // not end the loop.
                    if (BankStatementImportSettings.UploadAllData ||
                        !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var narration = boBBankDataRow["Narration"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        bankStatementEntity.Narration = narration;

                        var instrumentNumber = boBBankDataRow["Chq.No."].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // The cheque number is appended to the narration, with " - " added only
                        // when the narration has text. For example, "NEFT" with "000123" gives
                        // "NEFT - 000123", and an empty narration gives just "000123".
                        if (!string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(narration))
                                bankStatementEntity.Narration += " - ";

                            bankStatementEntity.Narration += instrumentNumber;
                        }

                        // Each amount is set only when its cell has text, so a row can carry a
                        // withdrawal, a deposit, both or neither.
                        if (!string.IsNullOrWhiteSpace(boBBankDataRow["Withdrawal(DR)"].ToString()))
                            bankStatementEntity.Withdrawal =
                                Convert.ToDecimal(boBBankDataRow["Withdrawal(DR)"].ToString());

                        if (!string.IsNullOrWhiteSpace(boBBankDataRow["Deposit(CR)"].ToString()))
                            bankStatementEntity.Deposit = Convert.ToDecimal(boBBankDataRow["Deposit(CR)"].ToString());

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception) when ("Invalid file signature.".Equals(exception.Message))
            {
                // The reader's signature error is recognised only by its exact message text; it is
                // logged and then replaced with the dedicated exception type.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception exception)
            {
                // Any other failure is logged and rethrown with `throw;`, which keeps the original
                // stack trace.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Reshapes the raw sheet so that column names are the statement's header labels and the
        /// rows are only those below the header.
        /// </summary>
        private DataTable GetDataTableForBoBFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);

                // An empty extension is only logged, and execution still continues into the
                // switch.
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable bankStatementDataTable = null;
                // The extension is upper-cased, so ".xlsx" and ".XLSX" both go to the Excel
                // reader; only .xls, .xlsx and .csv produce a table.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        bankStatementDataTable = new ExcelDataHelper().ReadExcelDataV2(bankStatementFilePath, false).Tables[0];
                        break;
                    case ".CSV":
                        bankStatementDataTable = new CsvDataHelper().ReadExcelData(bankStatementFilePath);
                        break;
                }

                //remove the first and third columns from the table because there are no data for those columns.
                bankStatementDataTable.Columns.RemoveAt(0);
                // After the first removal the columns shift left, so index 1 here is the original
                // third column. For example, columns A,B,C,D become B,C,D and then B,D.
                bankStatementDataTable.Columns.RemoveAt(1);

                // Where the second column is blank, it is filled from the first column, so no
                // value is lost when the first column is dropped next.
                foreach (DataRow dataRow in bankStatementDataTable.Rows)
                {
                    if (string.IsNullOrWhiteSpace(dataRow[1].ToString()))
                    {
                        dataRow[1] = dataRow[0].ToString();
                    }
                }

                //remove 1st column because the headers are placed in 2nd column.
                bankStatementDataTable.Columns.RemoveAt(0);

                // Rows are collected first and removed afterwards, because removing from Rows
                // while enumerating it would invalidate the enumerator.
                var removeListRows = new List<DataRow>();
                // "Date" is matched ignoring case. If no row matches, every row is queued for
                // removal and the table ends up empty.
                foreach (DataRow bankStatementDataRow in bankStatementDataTable.Rows)
                {
                    //skip rows until we find the row which is having Date as header
                    if ("Date".Equals(bankStatementDataRow[0].ToString(), StringComparison.CurrentCultureIgnoreCase))
                        break;

                    removeListRows.Add(bankStatementDataRow);
                }

                foreach (DataRow rowToBeRemoved in removeListRows)
                {
                    bankStatementDataTable.Rows.Remove(rowToBeRemoved);
                }

                // Columns with blank headers are removed only after the loop, for the same
                // enumeration reason as the row removal above.
                var columnsToBeRemoved = new List<string>();

                if (bankStatementDataTable.Rows.Count > 0)
                {
                    var headers = bankStatementDataTable.Rows[0];
                    foreach (DataColumn column in bankStatementDataTable.Columns)
                    {
                        if (string.IsNullOrWhiteSpace(headers[column].ToString()))
                        {
                            columnsToBeRemoved.Add(column.ColumnName);
                        }
                        else
                        {
                            // Header text is trimmed, so " Date " becomes "Date". If two headers
                            // share the same text, the rename throws DuplicateNameException.
                            column.ColumnName = headers[column].ToString().Trim();
                        }
                    }

                    // Drops the header row itself, so only the rows after it remain.
                    bankStatementDataTable.Rows.RemoveAt(0);
                }

                foreach (var columnName in columnsToBeRemoved)
                {
                    bankStatementDataTable.Columns.Remove(columnName);
                }

                return bankStatementDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for Bank Of Baroda file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
