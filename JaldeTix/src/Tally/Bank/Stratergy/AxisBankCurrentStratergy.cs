/*
 * Reads an Axis Bank statement file into a list of BankStatementEntity records for import.
 * GetBankStatementEntities first calls GetDataTableForAxisFile. That method loads the first sheet
 * or the CSV, deletes every row above the "Tran  Date" header row, and turns that header row into
 * the column names. The main loop then reads those named columns row by row. It skips balance
 * summary lines, stops at the first row with no details or no parsable date, and leaves out rows
 * older than the configured start date. The settings come in once through the constructor and are
 * only read after that.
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
    public class AxisBankCurrentStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds UploadAllData and FromDateTime, which decide for each row whether a transaction
        /// older than the cut-off is skipped.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public AxisBankCurrentStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForAxisFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // The two spaces inside the column names are kept because the names come
                    // straight from the file's header cells, trimmed only at the ends. A lookup
                    // with single spaces would throw ArgumentException for an unknown column.
                    var transactionDetails = dataRow["Transaction  Details"].ToString();
                    // The match is exact, including the trailing " :". These summary lines hold no
                    // transaction, so they are skipped without ending the loop.
                    if ("OPENING BALANCE :".Equals(transactionDetails) || "CARRY FORWARD BALANCE :".Equals(transactionDetails))
                        continue;
                    // The first row with blank details or a date that does not parse ends the
                    // import, and every row below it is ignored even if it looks valid.
                    if (string.IsNullOrWhiteSpace(dataRow["Transaction  Details"].ToString()) || !DateTime.TryParse(dataRow["Tran  Date"].ToString(), out _))
                    {
                        _logger.Info("Reach end of the axis bank file for processing.");
                        break;
                    }

                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Tran  Date"].ToString());
                    // Only dates strictly earlier than FromDateTime are dropped, so a row dated
                    // exactly FromDateTime is still imported.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on

                    var narration = dataRow["Transaction  Details"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    bankStatementEntity.Narration = narration;
                    var instrumentNumber = dataRow["Chq.  No."].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = instrumentNumber;
                    // Example: details "NEFT/ABC" with cheque "000123" give the narration
                    // "NEFT/ABC - 000123". Blank details give just "000123".
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }
                    // The marker is trimmed and upper-cased, so " cr" counts as "CR". Any marker
                    // other than CR or DR, or an empty amount cell, leaves both Deposit and
                    // Withdrawal at their defaults, yet the row is still added.
                    var transactionType = dataRow["Dr/Cr"].ToString();
                    if (!string.IsNullOrWhiteSpace(transactionType) && "CR".Equals(transactionType.Trim().ToUpper()) && !string.IsNullOrWhiteSpace(dataRow["Balance  (In  Rs.)"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Balance  (In  Rs.)"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(transactionType) && "DR".Equals(transactionType.Trim().ToUpper()) && !string.IsNullOrWhiteSpace(dataRow["Balance  (In  Rs.)"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Balance  (In  Rs.)"].ToString());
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

        private DataTable GetDataTableForAxisFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;
                // Case is ignored, so ".xlsx" and ".XLSX" both go to the Excel reader, and only
                // the first table of its result is used.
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
                // Rows are collected first and removed afterwards, because removing from Rows
                // while enumerating it throws InvalidOperationException. If no header row is
                // found, every row is removed and the caller gets an empty list.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The first cell is trimmed, so a header cell padded with spaces still
                    // matches.
                    if ("Tran  Date".Equals(dataRow[0].ToString().Trim()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                foreach (var dataRow in rowsToDelete)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                if (dataTable.Rows.Count > 0)
                {
                    DataRow firstRow = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Header cells that are blank keep their existing column names. Two header
                        // cells with the same text make the rename throw DuplicateNameException.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }
                    // Removing the header row means the caller's loop starts at the first real
                    // line.
                    dataTable.Rows.RemoveAt(0);
                }
                return dataTable;
            }
            catch (Exception e)
            {
                // The exception is logged here and logged again by GetBankStatementEntities before
                // it is rethrown, so one failure writes two error entries.
                _logger.Error("Exception while getting datatable for ubi file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
