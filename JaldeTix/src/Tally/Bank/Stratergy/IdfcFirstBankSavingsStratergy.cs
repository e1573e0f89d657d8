/*
 * Reads an IDFC First Bank savings statement into BankStatementEntity records.
 * GetDataTableForIdfcFirstBankFile loads the first sheet or the CSV, deletes everything above the
 * row whose first cell is "Transaction Date", and turns that row into column names.
 * GetBankStatementEntities then walks the rows in order. It stops at the first blank transaction
 * date and skips rows older than the cut-off. It adds the cheque number to the narration and maps
 * Debit to Withdrawal and Credit to Deposit.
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
    public class IdfcFirstBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Passed in through the constructor and read once per row to apply the date cut-off.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IdfcFirstBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForIdfcFirstBankFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // A blank "Transaction Date" marks the end of the statement and stops the
                    // loop, so footer rows below it are never parsed.
                    if (string.IsNullOrWhiteSpace(dataRow["Transaction Date"].ToString()))
                    {
                        _logger.Info("Reach end of the Idfc First bank file for processing.");
                        break;
                    }

                    // Convert.ToDateTime follows the current culture. A value that is not blank
                    // but is not a date throws FormatException, and that stops the whole file.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Transaction Date"].ToString());
                    // Rows strictly before FromDateTime are skipped, unless UploadAllData is set.
                    // A row dated exactly FromDateTime is kept.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on

                    var narration = dataRow["Particulars"].ToString();
                    // Particulars made only of whitespace become empty, so the separator check
                    // below sees only real text.
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    bankStatementEntity.Narration = narration;
                    var instrumentNumber = dataRow["Cheque No."].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = instrumentNumber;
                    // Example: particulars "UPI/xyz" with cheque "456" give "UPI/xyz - 456". Empty
                    // particulars give just "456".
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }

                    // Convert.ToDecimal uses the current culture, so under an English culture
                    // "1,250.50" reads as 1250.50. Text that is not a number throws
                    // FormatException, which is logged and rethrown.
                    if (!string.IsNullOrWhiteSpace(dataRow["Debit"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Debit"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Credit"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Credit"].ToString());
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

        private DataTable GetDataTableForIdfcFirstBankFile(string bankStatementFilePath)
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
                    // The first cell must match exactly, with no trimming, so a header cell padded
                    // with spaces would not be found. In that case every row is deleted and an
                    // empty list results.
                    if ("Transaction Date".Equals(dataRow[0].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                // Removal waits until the scan ends, because changing Rows during enumeration
                // throws InvalidOperationException.
                foreach (var dataRow in rowsToDelete)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                if (dataTable.Rows.Count > 0)
                {
                    DataRow firstRow = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Each non-blank header cell becomes its column's name after trimming.
                        // Blank cells keep their current names, and duplicate header text throws
                        // DuplicateNameException.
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
                _logger.Error("Exception while getting datatable for Idfc First bank file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
