/*
 * Converts an Indus bank statement file into BankStatementEntity records.
 * GetDataTableForIndusBankFile discards rows above the one starting with "Sr.No.", names the
 * columns from that row and removes it. GetBankStatementEntities then parses every remaining row,
 * with no end marker, mapping "Description", "Debit" and "Credit" and treating "-" as an empty
 * amount. Rows dated before the configured start are skipped unless all data is requested.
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
    public class IndusBankCurrentStratergy : IBankStratergy
    {
        /// <summary>
        /// Supplies UploadAllData and FromDateTime, which are checked for every row.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IndusBankCurrentStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Returns entities in file order; no instrument number is set for this bank.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var indusBankDataTable = GetDataTableForIndusBankFile(bankStatementFilePath);

                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow indusBankDataRow in indusBankDataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                   
                    // There is no end-of-data check, so every row left after the header is parsed
                    // here, and a row without a date throws and aborts the import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(indusBankDataRow["Date"].ToString());

                    // A row is kept when all data is requested or when its date is not before
                    // FromDateTime; for example, a start of 1 April keeps 1 April rows and skips
                    // 31 March.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var narration = indusBankDataRow["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        bankStatementEntity.Narration = narration;
                        
                        // A cell that is blank or exactly "-" leaves the amount unset; any other
                        // text must parse as a decimal.
                        if (!string.IsNullOrWhiteSpace(indusBankDataRow["Debit"].ToString()) && !"-".Equals(indusBankDataRow["Debit"].ToString()))
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(indusBankDataRow["Debit"].ToString());

                        if (!string.IsNullOrWhiteSpace(indusBankDataRow["Credit"].ToString()) && !"-".Equals(indusBankDataRow["Credit"].ToString()))
                            bankStatementEntity.Deposit = Convert.ToDecimal(indusBankDataRow["Credit"].ToString());

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception) when ("Invalid file signature.".Equals(exception.Message))
            {
                // The reader's signature error is identified by its exact message, logged, and
                // rethrown as InvalidExcelFileSignatureException.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception exception)
            {
                // Any other failure is logged and rethrown with its original stack trace.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Reshapes the sheet so its columns carry the header labels and only rows below the header
        /// remain.
        /// </summary>
        private DataTable GetDataTableForIndusBankFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable bankStatementDataTable = null;
                // Only .xls, .xlsx and .csv, compared upper-cased, produce a table.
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

                // Rows are collected first and removed afterwards, because removing them while
                // enumerating Rows would invalidate the enumerator.
                var removeListRows = new List<DataRow>();
                // The "Sr.No." match is exact and case-sensitive; with no match, every row is
                // removed.
                foreach (DataRow bankStatementDataRow in bankStatementDataTable.Rows)
                {
                    //skip rows until we find the row which is having Sr.No. as header
                    if ("Sr.No.".Equals(bankStatementDataRow[0].ToString()))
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
                        // Blank header cells leave their column's existing name in place.
                        if (!string.IsNullOrWhiteSpace(headers[column].ToString()))
                        {
                            column.ColumnName = headers[column].ToString().Trim();
                        }
                    }

                    // Drops the header row.
                    bankStatementDataTable.Rows.RemoveAt(0);
                }

                return bankStatementDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for Indus bank file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
