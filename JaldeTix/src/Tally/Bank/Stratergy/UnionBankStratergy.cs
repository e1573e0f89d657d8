/*
 * Reads a Union Bank statement into BankStatementEntity records. GetDataTableForUbiFile loads the
 * first sheet or the CSV, removes its first column, deletes the rows above the "Date" header and
 * turns that header into column names. GetBankStatementEntities walks the rows until it meets a
 * blank date and skips rows before the cut-off. It builds the narration from the remarks, the
 * instrument id and the transaction id, and reads Withdrawals and Deposits into their own
 * properties.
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
    public class UnionBankStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Passed in through the constructor. It is read for each row to decide whether an older
        /// transaction is skipped.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public UnionBankStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForUbiFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // A blank date ends processing, so every row below it is ignored.
                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the ubi file for processing.");
                        break;
                    }

                    // Convert.ToDateTime uses the current culture. Text that is not blank but is
                    // not a date throws FormatException and stops the file.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Date"].ToString());
                    // Rows strictly earlier than FromDateTime are skipped, unless UploadAllData is
                    // set.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on

                    var narration = dataRow["Remarks"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    bankStatementEntity.Narration = narration;
                    var instrumentNumber = dataRow["Instr. Id"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = instrumentNumber;
                    // The transaction id is read here but added only after the instrument number
                    // has been appended.
                    var transactionId = dataRow["Tran Id"].ToString();
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }
                    if (string.IsNullOrWhiteSpace(transactionId))
                    {
                        transactionId = string.Empty;
                    }
                    // A non-blank id gets the prefix with no space in between; for example "S123"
                    // becomes "Transaction ID:S123".
                    if (!string.IsNullOrWhiteSpace(transactionId))
                    {
                        transactionId = "Transaction ID:" + transactionId;
                    }
                    // This tests the original remarks, not the narration built so far. With blank
                    // remarks the transaction id is left out even when an instrument number was
                    // appended. Example: remarks "NEFT", instrument "77" and id "S123" give "NEFT
                    // - 77Transaction ID:S123".
                    if (!string.IsNullOrWhiteSpace(narration))
                    {
                        bankStatementEntity.Narration += transactionId;
                    }

                    // A blank amount cell leaves the property at its default. Text that is not a
                    // number throws FormatException.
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

        private DataTable GetDataTableForUbiFile(string bankStatementFilePath)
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

                // Remove blank columns
                dataTable.Columns.RemoveAt(0);

                // take only the rows after the data table header
                var rowsToDelete = new List<DataRow>();
                // The first column has already been dropped, so "Date" is looked for in what was
                // the second column of the file.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if ("Date".Equals(dataRow[0].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                // Rows are removed after the scan, because changing Rows during enumeration throws
                // InvalidOperationException.
                foreach (var dataRow in rowsToDelete)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                if (dataTable.Rows.Count > 0)
                {
                    DataRow firstRow = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Trimmed, non-blank header cells become the column names. Blank cells
                        // keep their current names, and duplicate header text throws
                        // DuplicateNameException.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }
                    // Removing the header row leaves only statement rows for the caller.
                    dataTable.Rows.RemoveAt(0);
                }
                return dataTable;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting datatable for ubi file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
