/*
 * Reads a Yes Bank savings statement into BankStatementEntity records. GetDataTableForYesBankFile
 * loads the first sheet or the CSV, deletes every row above the "Transaction Date" header, and
 * turns that header into column names. GetBankStatementEntities walks the rows until it meets a
 * blank date and skips rows older than the cut-off. It adds the cheque or reference number to the
 * description, and fills Withdrawal and Deposit from their own columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Interface;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix.Tally.Bank.Stratergy
{
    public class YesBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor. Its UploadAllData and FromDateTime values decide which rows
        /// are kept.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public YesBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForYesBankFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // The first blank transaction date marks the end of the statement, and nothing
                    // after it is read.
                    if (string.IsNullOrWhiteSpace(dataRow["Transaction Date"].ToString()))
                    {
                        _logger.Info("Reach end of the Yes bank file for processing.");
                        break;
                    }

                    // Parsed with the current culture. A value that is not blank but is not a date
                    // throws FormatException, which aborts the whole file.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Transaction Date"].ToString());
                    // Only dates strictly before FromDateTime are skipped, so a row dated exactly
                    // FromDateTime is kept.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on

                    var narration = dataRow["Description"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    bankStatementEntity.Narration = narration;
                    // Blank or whitespace-only references become empty, so they are neither stored
                    // nor appended.
                    var instrumentNumber = dataRow["Cheque No/Reference No"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = instrumentNumber;
                    // Example: description "IMPS/abc" with reference "R42" gives "IMPS/abc - R42".
                    // An empty description gives just "R42".
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }

                    // Each amount is set only when its cell is not blank. Text that is not a
                    // number throws FormatException, which is logged and rethrown.
                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawals"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Withdrawals"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Deposits"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Deposits"].ToString());
                    }

                    bankStatementEntities.Add(bankStatementEntity);
                }
                return bankStatementEntities;
            }
            catch (Exception e) when ("Invalid file signature.".Equals(e.Message))
            {
                _logger.Error("Exception while getting bank statement entities. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception e)
            {

                _logger.Error("Exception while getting bank statement entities. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        private DataTable GetDataTableForYesBankFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;
                // The match ignores case, and only the first table from the Excel reader is used.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelDataV2(bankStatementFilePath, false).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(bankStatementFilePath);
                        break;
                }

                // take only the rows after the data table header
                var rowsToDelete = new List<DataRow>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The first cell must equal "Transaction Date" exactly. If no row matches, all
                    // rows are deleted and an empty list results.
                    if ("Transaction Date".Equals(dataRow[0].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                // Removal is deferred until the scan ends, because changing Rows during
                // enumeration throws InvalidOperationException.
                foreach (var dataRow in rowsToDelete)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                if (dataTable.Rows.Count > 0)
                {
                    DataRow firstRow = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Only non-blank header cells rename their column, after trimming.
                        // Duplicate header text throws DuplicateNameException.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }
                    // The header row is dropped so the caller's loop starts at the first
                    // transaction.
                    dataTable.Rows.RemoveAt(0);
                }
                return dataTable;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting datatable for yes bank file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
