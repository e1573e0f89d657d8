/*
 * Converts a Kotak Mahindra savings statement file into BankStatementEntity records.
 * GetDataTableForKotakMahindraBankFile discards rows above the "Sl. No." header, renames the
 * columns from it and removes it. GetBankStatementEntities then maps rows by header name until a
 * row whose "Sl. No." cell reads "Opening balance". The "Chq / Ref No." value is kept as the
 * instrument number, "-" placeholders are treated as empty, and rows before the configured start
 * date are skipped unless all data is requested.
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
    public class KotakMahindraBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Provides UploadAllData and FromDateTime for the per-row date filter.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public KotakMahindraBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Returns the kept rows in file order; any conversion error aborts the whole call.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var kotakMahindraBankDataTable = GetDataTableForKotakMahindraBankFile(bankStatementFilePath);

                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow kotakMahindraBankDataRow in kotakMahindraBankDataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    //check for the opening balance row. if found then break from the loop because there are no more transactions.
                    if ("Opening balance".Equals(kotakMahindraBankDataRow["Sl. No."].ToString()))
                    {
                        _logger.Info("Reach end of the kotak mahindra bank file for processing.");
                        break;
                    }

                    // Only "Opening balance" ends the loop, so a blank or non-date "Transaction
                    // Date" before it makes this conversion throw.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(kotakMahindraBankDataRow["Transaction Date"].ToString());

                    // For example, with FromDateTime set to midnight on 1 April, a 31 March row is
                    // skipped and a 1 April row is kept; skipped rows do not end the loop.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var narration = kotakMahindraBankDataRow["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        bankStatementEntity.Narration = narration;

                        // The reference is not added to the narration. A lone "-" is cleared to an
                        // empty string, and other text is kept as read.
                        bankStatementEntity.InstrumentNumber = kotakMahindraBankDataRow["Chq / Ref No."].ToString();
                        if (!string.IsNullOrWhiteSpace(bankStatementEntity.InstrumentNumber) && "-".Equals(bankStatementEntity.InstrumentNumber))
                        {
                            bankStatementEntity.InstrumentNumber = string.Empty;
                        }

                        // A cell that is blank or exactly "-" leaves the amount unset; otherwise
                        // it must parse as a decimal.
                        if (!string.IsNullOrWhiteSpace(kotakMahindraBankDataRow["Debit"].ToString()) && !"-".Equals(kotakMahindraBankDataRow["Debit"].ToString()))
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(kotakMahindraBankDataRow["Debit"].ToString());

                        if (!string.IsNullOrWhiteSpace(kotakMahindraBankDataRow["Credit"].ToString()) && !"-".Equals(kotakMahindraBankDataRow["Credit"].ToString()))
                            bankStatementEntity.Deposit = Convert.ToDecimal(kotakMahindraBankDataRow["Credit"].ToString());

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception) when ("Invalid file signature.".Equals(exception.Message))
            {
                // Maps the reader's signature error, matched by its exact message, to
                // InvalidExcelFileSignatureException after logging it.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception exception)
            {
                // Other failures are logged and rethrown unchanged.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a table whose columns are named by the header labels and whose rows lie below
        /// the header.
        /// </summary>
        private DataTable GetDataTableForKotakMahindraBankFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable bankStatementDataTable = null;
                // The upper-cased extension chooses the reader; only .xls, .xlsx and .csv produce
                // a table.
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

                // Rows are queued, then removed after the loop, since removing them while
                // enumerating Rows would invalidate the enumerator.
                var removeListRows = new List<DataRow>();
                // The "Sl. No." match is case-sensitive and exact; if nothing matches, every row
                // is removed.
                foreach (DataRow bankStatementDataRow in bankStatementDataTable.Rows)
                {
                    //skip rows until we find the row which is having Sl. No. as header
                    if ("Sl. No.".Equals(bankStatementDataRow[0].ToString()))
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
                        // Columns with a blank header keep their existing name; non-blank labels
                        // are trimmed, and two identical labels would make the rename throw
                        // DuplicateNameException.
                        if(!string.IsNullOrWhiteSpace(headers[column].ToString()))
                        {
                            column.ColumnName = headers[column].ToString().Trim();
                        }
                    }

                    // Removes the header row, so the entity loop starts at the first transaction.
                    bankStatementDataTable.Rows.RemoveAt(0);
                }
                
                return bankStatementDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for Kotak Mahindra bank file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
