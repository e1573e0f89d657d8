/*
 * Reads an Indian Bank savings statement into BankStatementEntity records.
 * GetDataTableForIndianBankFile drops rows above the "Value Date" header, renames columns from it,
 * and deletes the header plus the next row. GetBankStatementEntities then maps each row until it
 * reaches "Total", joins the "Cheque No" value onto the narration, and splits "Debit Amount" and
 * "Credit Amount" into Withdrawal and Deposit. Rows dated before FromDateTime are skipped unless
 * UploadAllData is set, and failures are logged and rethrown.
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
    public class IndianBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the per-row filter options: UploadAllData and FromDateTime.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IndianBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Returns entities in file order; a single bad row makes the whole call throw.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var indianBankDataTable = GetDataTableForIndianBankFile(bankStatementFilePath);

                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow indianBankDataRow in indianBankDataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    //check for the total row. if found then break from the loop because there are no more transactions.
                    if ("Total".Equals(indianBankDataRow["Value Date"].ToString()))
                    {
                        _logger.Info("Reach end of the Indian bank file for processing.");
                        break;
                    }

                    // Rows after "Total" are never read. Any earlier row whose Value Date is not a
                    // date makes this conversion throw.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(indianBankDataRow["Value Date"].ToString());

                    // A row is kept when all data is requested or when its date is on or after
                    // FromDateTime; for example, a start of 1 April keeps 1 April and drops 31
                    // March.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var narration = indianBankDataRow["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        bankStatementEntity.Narration = narration;

                        // This statement's header is "Cheque No" with no trailing dot, and the
                        // indexer throws ArgumentException if the name does not match exactly.
                        var instrumentNumber = indianBankDataRow["Cheque No"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // The cheque number is joined with " - " only when the narration has text,
                        // so "ATM" and "77" give "ATM - 77", and an empty narration gives "77".
                        if (!string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(narration))
                                bankStatementEntity.Narration += " - ";

                            bankStatementEntity.Narration += instrumentNumber;
                        }

                        // Blank amount cells are skipped and leave their property unset.
                        if (!string.IsNullOrWhiteSpace(indianBankDataRow["Debit Amount"].ToString()))
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(indianBankDataRow["Debit Amount"].ToString());

                        if (!string.IsNullOrWhiteSpace(indianBankDataRow["Credit Amount"].ToString()))
                            bankStatementEntity.Deposit = Convert.ToDecimal(indianBankDataRow["Credit Amount"].ToString());

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception) when ("Invalid file signature.".Equals(exception.Message))
            {
                // The reader's signature error is detected by its exact message and rethrown as
                // InvalidExcelFileSignatureException after logging.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception exception)
            {
                // Any other exception is logged and rethrown unchanged.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a table whose columns are named by the header row and whose rows start after the
        /// header.
        /// </summary>
        private DataTable GetDataTableForIndianBankFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable bankStatementDataTable = null;
                // The upper-cased extension selects the Excel or CSV reader; only .xls, .xlsx and
                // .csv produce a table.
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

                // Rows are queued for removal and removed after the loop, because changing Rows
                // while enumerating it would invalidate the enumerator.
                var removeListRows = new List<DataRow>();
                // The match is case-sensitive; if no row has "Value Date" first, the table is
                // emptied.
                foreach (DataRow bankStatementDataRow in bankStatementDataTable.Rows)
                {
                    //skip rows until we find the row which is having Value Date as header
                    if ("Value Date".Equals(bankStatementDataRow[0].ToString()))
                        break;

                    removeListRows.Add(bankStatementDataRow);
                }

                foreach (DataRow rowToBeRemoved in removeListRows)
                {
                    bankStatementDataTable.Rows.Remove(rowToBeRemoved);
                }

                if (bankStatementDataTable.Rows.Count > 0)
                {
                    var headers = bankStatementDataTable.Rows[0];
                    foreach (DataColumn column in bankStatementDataTable.Columns)
                    {
                        // Columns without a header label keep their existing name.
                        if (!string.IsNullOrWhiteSpace(headers[column].ToString()))
                        {
                            column.ColumnName = headers[column].ToString().Trim();
                        }
                    }

                    // Removes the header row, then the row just after it, so data starts from the
                    // second row below the header.
                    bankStatementDataTable.Rows.RemoveAt(0);
                    bankStatementDataTable.Rows.RemoveAt(0);
                }

                return bankStatementDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for Indian bank file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
