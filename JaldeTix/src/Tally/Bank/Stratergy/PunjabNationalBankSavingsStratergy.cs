/*
 * Reads a Punjab National Bank savings statement into BankStatementEntity records.
 * GetDataTableForPnbBankFile loads the first sheet or the CSV and removes its first four columns.
 * It then deletes the rows above the "Transaction Date" header and turns that header into column
 * names. GetBankStatementEntities reads the named columns in order until it meets a blank date. It
 * skips rows dated before the cut-off, adds the cheque number to the narration, and fills
 * Withdrawal and Deposit from their own columns.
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
    public class PunjabNationalBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor. Its UploadAllData and FromDateTime values decide which rows
        /// are kept.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public PunjabNationalBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForPnbBankFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // The first blank transaction date ends the loop, so no row after it is read.
                    if (string.IsNullOrWhiteSpace(dataRow["Transaction Date"].ToString()))
                    {
                        _logger.Info("Reach end of the PNB bank file for processing.");
                        break;
                    }

                    // Parsed with the current culture. A value that is not blank but is not a date
                    // throws FormatException and stops the file.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Transaction Date"].ToString());
                    // Rows strictly earlier than FromDateTime are skipped unless UploadAllData is
                    // set.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on

                    var narration = dataRow["Narration"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    bankStatementEntity.Narration = narration;
                    var instrumentNumber = dataRow["Cheque Number"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = instrumentNumber;
                    // Example: narration "ATM WDL" with cheque "789" gives "ATM WDL - 789". A
                    // blank narration gives just "789".
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }

                    // Each amount is set only when its cell is not blank, so an empty cell leaves
                    // that property at its default.
                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Withdrawal"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Deposit"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Deposit"].ToString());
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

        private DataTable GetDataTableForPnbBankFile(string bankStatementFilePath)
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
                // Four removals at index 0 drop the first four columns, so the original fifth
                // column becomes index 0. That column is the one checked for "Transaction Date"
                // below. Because this runs before the header scan, the dropped columns never get
                // names and cannot be looked up later.
                dataTable.Columns.RemoveAt(0);
                dataTable.Columns.RemoveAt(0);
                dataTable.Columns.RemoveAt(0);

                // take only the rows after the data table header
                var rowsToDelete = new List<DataRow>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The match is exact and untrimmed. If no row matches, every row is deleted
                    // and the caller returns an empty list.
                    if ("Transaction Date".Equals(dataRow[0].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                // Rows are removed only after the scan, because changing Rows while enumerating it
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
                        // Only non-blank header cells rename their column, after trimming. Two
                        // header cells with the same text throw DuplicateNameException.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }
                    // The header row is removed so that only statement rows reach the caller.
                    dataTable.Rows.RemoveAt(0);
                }
                return dataTable;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting datatable for PNB file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
