/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into a list of BankStatementEntity
 * objects. GetDataTableForBoiFile builds the table first. It cuts the rows above the header row
 * whose first cells are "No." and "Txn Date", names the columns from that row, drops it and trims
 * the rows at the bottom. GetBankStatementEntities then reads each remaining row by those names
 * and applies the date filter from the settings given to the constructor. Both methods log and
 * rethrow, so a failure inside table building is logged twice.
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
    public class BoiBankStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public BoiBankStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForBoiFile(bankStatementFilePath);
                var BankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow da in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // .Date drops any time part, so the filter below compares whole days. A cell
                    // that Convert.ToDateTime cannot parse throws and ends the whole import
                    // through the catch blocks.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["Txn Date"].ToString()).Date;

                    // Rows dated before FromDateTime are skipped unless UploadAllData is set.
                    // TransactionDate is at midnight, so a row dated the same day as FromDateTime
                    // is kept only if FromDateTime has no time part. With FromDateTime at 10:00
                    // that day, midnight is earlier and the row is skipped.
                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    bankStatementEntity.Narration = da["Description"].ToString();
                    bankStatementEntity.InstrumentNumber = da["ChequeNo."].ToString();

                    // This flag picks the field that the single "Amount(INR)" value fills, and
                    // upper-casing lets "cr" or "Dr" match. A row whose flag is neither CR nor DR,
                    // or whose amount is blank, is still added with no amount set.
                    var DebitCreditIndicator = da["Cr/Dr"].ToString();

                    if (!string.IsNullOrWhiteSpace(DebitCreditIndicator) && "CR".Equals(DebitCreditIndicator.ToUpper()) && !string.IsNullOrWhiteSpace(da["Amount(INR)"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(da["Amount(INR)"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(DebitCreditIndicator) && "DR".Equals(DebitCreditIndicator.ToUpper()) && !string.IsNullOrWhiteSpace(da["Amount(INR)"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(da["Amount(INR)"].ToString());
                    }

                    BankStatementEntities.Add(bankStatementEntity);
                }

                return BankStatementEntities;
            }
            catch (Exception e) when ("Invalid file signature.".Equals(e.Message))
            {
                this._logger.Error("Exception while getting bank statement entities. Exception: " + e.GetExceptionDetail());
                throw new InvalidExcelFileSignatureException();
            }
            catch (Exception e)
            {
                this._logger.Error("Exception while getting bank statement entities. Exception: " + e.GetExceptionDetail());
                throw;
            }
        }

        private DataTable GetDataTableForBoiFile(string bankStatementFilePath)
        {
            try
            {
                var extension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(extension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;

                // Upper-casing lets ".xlsx" or ".Csv" take the same branch as their upper-case
                // forms. Only Tables[0] of the Excel helper's result is read.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelDataV2(bankStatementFilePath, true).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(bankStatementFilePath);
                        break;
                }

                // Remove all the rows until we find the row in our data line with date
                var invalidDataRows = new List<DataRow>();
                foreach (DataRow da in dataTable.Rows)
                {
                    // The header row is the first whose first two cells are exactly "No." and "Txn
                    // Date". Rows above it are gathered here and removed in the next loop, because
                    // removing rows inside this foreach would make the enumerator throw. If no row
                    // matches, every row is removed and the caller gets an empty list.
                    if ("No.".Equals(da[0].ToString()) && "Txn Date".Equals(da[1].ToString()))
                    {
                        break;
                    }
                    invalidDataRows.Add(da);
                }
                foreach (var da in invalidDataRows)
                {
                    dataTable.Rows.Remove(da);
                }

                // Make column name as the first row for boi bank file.
                if (dataTable.Rows.Count > 0)
                {
                    var dtRow = dataTable.Rows[0];

                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Columns with a blank header cell keep their default name.
                        var headerName = dtRow[column].ToString().Trim();
                        if (!string.IsNullOrEmpty(headerName))
                        {
                            column.ColumnName = headerName;
                        }
                    }
                    // The first RemoveAt drops the header row and the second drops the row
                    // directly beneath it, so that row never becomes an entity.
                    dataTable.Rows.RemoveAt(0);
                    dataTable.Rows.RemoveAt(0);
                }
                // Remove all the rows until we find the row in our data line with date ends here.

                var anythingAfterNoDetailFound = false;
                var invalidRowsInBottom = new List<DataRow>();

                foreach (DataRow da in dataTable.Rows)
                {
                    // From the first row whose "No." cell is exactly empty, that row and every row
                    // after it are removed, even rows that hold data further down. A DBNull cell
                    // reads as empty, but a cell holding spaces does not.
                    if (string.Empty.Equals(da[0].ToString()))
                    {
                        anythingAfterNoDetailFound = true;
                    }

                    if (anythingAfterNoDetailFound)
                    {
                        invalidRowsInBottom.Add(da);
                    }
                }

                foreach (var invalidRowToRemove in invalidRowsInBottom)
                {
                    dataTable.Rows.Remove(invalidRowToRemove);
                }

                return dataTable;
            }
            catch (Exception e)
            {
                this._logger.Error("Exception while getting datatable for amazon file. Exception: " + e.GetExceptionDetail());
                throw;
            }
        }
    }
}
