/*
 * Reads a bank statement exported as .xls, .xlsx or .csv into BankStatementEntity records.
 * GetDataTableForSbiFile loads the first table of the Excel DataSet, or the CSV, through
 * ExcelDataHelper or CsvDataHelper. It drops every row above the one whose first cell is "Txn
 * Date" and promotes that row to column names. GetBankStatementEntities then walks the remaining
 * rows, applies the date filter from the import settings, and builds the narration and amounts. A
 * failure whose message is exactly "Invalid file signature." is turned into an
 * InvalidExcelFileSignatureException, and any other failure is logged and rethrown as it is.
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
    public class SbiBankStratergy : IBankStratergy
    {
        /// <summary>
        /// Read on every row to choose between importing all rows and importing only rows dated
        /// from FromDateTime on.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SbiBankStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Stops at the first row with a blank Txn Date and treats it as the end of the
        /// transactions, so rows after it are ignored.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = GetDataTableForSbiFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow drBankStatement in dt.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    if (string.IsNullOrWhiteSpace(drBankStatement["Txn Date"].ToString()))
                    {
                        _logger.Info("Reach end of the sbi file for processing.");
                        break;
                    }

                    // A value that is not a date throws here and aborts the whole import through
                    // the catch blocks below.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(drBankStatement["Txn Date"].ToString());

                    // Keeps a row when UploadAllData is set or its date is not before
                    // FromDateTime. With FromDateTime at 1 April, a 31 March row is dropped and a
                    // 1 April row is kept.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string description = drBankStatement["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }
                        string instrumentNumber = drBankStatement["Ref No./Cheque No."].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }
                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // Narration becomes "description - reference" when both are present and
                        // either one alone otherwise. It stays unassigned when both are blank.
                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }
                        if (!string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += instrumentNumber;
                        }

                        // Amounts use Convert.ToDecimal, so a non-numeric Debit or Credit cell
                        // throws and fails the import rather than becoming zero. A blank cell
                        // leaves the property unassigned.
                        if (!string.IsNullOrWhiteSpace(drBankStatement["Debit"].ToString()))
                        {
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(drBankStatement["Debit"].ToString());
                        }
                        if (!string.IsNullOrWhiteSpace(drBankStatement["Credit"].ToString()))
                        {
                            bankStatementEntity.Deposit = Convert.ToDecimal(drBankStatement["Credit"].ToString());
                        }
                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }
                return bankStatementEntities;
            }
            catch (Exception ex) when ("Invalid file signature.".Equals(ex.Message))
            {
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Callers get a distinct exception type for this case, and the details of the
                // original appear only in the log.
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a table whose columns are named from the header row and whose rows are only the
        /// transaction lines below it.
        /// </summary>
        private DataTable GetDataTableForSbiFile(string bankStatementFilePath)
        {
            try
            {
                string extension = Path.GetExtension(bankStatementFilePath);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dt = null;

                // ToUpper makes the extension match case-insensitive, so ".xlsx" and ".XLSX" both
                // load through ExcelDataHelper.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper edh = new ExcelDataHelper();
                        dt = edh.ReadExcelDataV2(bankStatementFilePath, false).Tables[0];
                        break;

                    case ".CSV":
                        CsvDataHelper cdh = new CsvDataHelper();
                        dt = cdh.ReadExcelData(bankStatementFilePath);
                        break;
                }

                // Rows above the header are collected first and removed afterwards, because
                // removing from dt.Rows inside a foreach over it throws InvalidOperationException.
                // If no row's first cell is exactly "Txn Date", every row is collected, the table
                // ends up empty, and the caller returns an empty list.
                List<DataRow> dataRows = new List<DataRow>();
                foreach (DataRow dr in dt.Rows)
                {
                    if ("Txn Date".Equals(dr[0].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        dataRows.Add(dr);
                    }
                }
                foreach (DataRow dr in dataRows)
                {
                    dt.Rows.Remove(dr);
                }

                // The header row is now row 0. Its text renames each column, and the row itself is
                // then removed so that dt.Rows holds only transactions.
                if (dt.Rows.Count > 0)
                {
                    DataRow dataRow = dt.Rows[0];
                    foreach (DataColumn dataColumn in dt.Columns)
                    {
                        // Header text is trimmed so that the exact names looked up later, such as
                        // "Ref No./Cheque No.", match despite padding in the file.
                        // An empty or repeated header cell leaves the column with its default name.
                        string headerText = dataRow[dataColumn].ToString().Trim();
                        if (!string.IsNullOrEmpty(headerText) && !dt.Columns.Contains(headerText))
                        {
                            dataColumn.ColumnName = headerText;
                        }
                    }
                    dt.Rows.RemoveAt(0);
                }

                return dt;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting datatable for sbi file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
