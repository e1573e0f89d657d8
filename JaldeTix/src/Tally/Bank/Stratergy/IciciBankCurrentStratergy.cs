/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into BankStatementEntity objects. The
 * statement's header row starts with "S.N." and "Tran. Id". GetDataTableForIciciFile drops the
 * rows above that header, names the columns from it, removes it and drops everything from the
 * first blank first cell onward. GetBankStatementEntities reads each row by those names and
 * filters by the date settings from the constructor. It reads the separate withdrawal and deposit
 * columns, keeping only positive amounts. Both methods log a failure and rethrow it.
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
    public class IciciBankCurrentStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IciciBankCurrentStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForIciciFile(bankStatementFilePath);
                var BankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow da in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // With .Date the filter compares at midnight, so a row dated the same day as
                    // FromDateTime is kept only when FromDateTime has no time part. Earlier rows
                    // are skipped unless UploadAllData is set.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["Transaction Date"].ToString()).Date;

                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    bankStatementEntity.Narration = da["Transaction Remarks"].ToString();
                    bankStatementEntity.InstrumentNumber = da["Cheque. No./Ref. No."].ToString();

                    // A lone "-" in the cheque/reference column is stored as an empty instrument
                    // number.
                    if (!string.IsNullOrWhiteSpace(bankStatementEntity.InstrumentNumber) && "-".Equals(bankStatementEntity.InstrumentNumber))
                    {
                        bankStatementEntity.InstrumentNumber = string.Empty;
                    }

                    var debitAmount = da["Withdrawal Amt (INR)"].ToString();

                    var creditAmount = da["Deposit Amt (INR)"].ToString();

                    // Each amount column is parsed on its own and kept only when above zero.
                    // "0.00" leaves Withdrawal unset, and a negative value is dropped too. A row
                    // whose two cells are both blank or zero is still added with no amount.
                    if (!string.IsNullOrWhiteSpace(debitAmount))
                    {
                        var amount = Convert.ToDecimal(debitAmount);
                        if (amount > 0M)
                        {
                            bankStatementEntity.Withdrawal = amount;
                        }

                    }
                    if (!string.IsNullOrWhiteSpace(creditAmount))
                    {
                        var amount = Convert.ToDecimal(creditAmount);
                        if (amount > 0M)
                        {
                            bankStatementEntity.Deposit = amount;
                        }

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

        private DataTable GetDataTableForIciciFile(string bankStatementFilePath)
        {
            try
            {
                var extension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(extension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;

                // Upper-casing makes the extension match case-insensitive. Only Tables[0] of the
                // Excel helper's result is used.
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
                    // The header row is the first whose first two cells are exactly "S.N." and
                    // "Tran. Id". Rows above it are collected and removed in the next loop,
                    // because removing them during this foreach would make the enumerator throw.
                    // If none matches, every row is removed and the caller gets an empty list.
                    if ("S.N.".Equals(da[0].ToString()) && "Tran. Id".Equals(da[1].ToString()))
                    {
                        break;
                    }
                    invalidDataRows.Add(da);
                }
                foreach (var da in invalidDataRows)
                {
                    dataTable.Rows.Remove(da);
                }

                // Make column name as the first row for icici bank file.
                if (dataTable.Rows.Count > 0)
                {
                    var dtRow = dataTable.Rows[0];

                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Header text is trimmed before both the blank test and the rename. A
                        // header of only spaces keeps the column's default name.
                        if (!string.IsNullOrWhiteSpace(dtRow[column].ToString().Trim()))
                        {
                            column.ColumnName = dtRow[column].ToString().Trim();
                        }
                    }
                    dataTable.Rows.RemoveAt(0);
                }
                // Remove all the rows until we find the row in our data line with date ends here.

                var anythingAfterNoDetailFound = false;
                var invalidRowsInBottom = new List<DataRow>();

                foreach (DataRow da in dataTable.Rows)
                {
                    // A first cell that is empty, DBNull or only spaces marks the end. That row
                    // and every later row are removed, even rows with data further down.
                    if (string.IsNullOrWhiteSpace(da[0].ToString()))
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
