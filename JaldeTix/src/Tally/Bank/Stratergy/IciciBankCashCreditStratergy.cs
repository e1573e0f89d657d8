/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into BankStatementEntity objects. The
 * statement's header row starts with "No." and "Transaction ID". GetDataTableForIciciFile cuts the
 * rows above that header, names the columns from it, removes it and cuts everything from the first
 * empty first cell onward. GetBankStatementEntities then reads each row by those names and filters
 * by the date settings given to the constructor. A "Cr/Dr" flag routes one amount column to
 * Deposit or Withdrawal. Failures are logged in both methods and rethrown.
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
    public class IciciBankCashCreditStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IciciBankCashCreditStratergy(BankStatementImportSettings bankStatementImportSettings)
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
                    // The posting date, cut to midnight by .Date, is what the filter compares. A
                    // cell that cannot be parsed throws and aborts the whole import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["Txn Posted Date"].ToString()).Date;

                    // Rows before FromDateTime are skipped unless UploadAllData is set. Because
                    // TransactionDate is at midnight, a same-day row survives only if FromDateTime
                    // has no time part.
                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    bankStatementEntity.Narration = da["Description"].ToString();
                    bankStatementEntity.InstrumentNumber = da["ChequeNo."].ToString();

                    // The flag is upper-cased before comparing, so "Cr" counts as CR. "Transaction
                    // Amount(INR)" goes to Deposit for CR and to Withdrawal for DR. A row with
                    // another flag or a blank amount is still added with neither field set.
                    var DebitCreditIndicator = da["Cr/Dr"].ToString();

                    if(!string.IsNullOrWhiteSpace(DebitCreditIndicator) && "CR".Equals(DebitCreditIndicator.ToUpper()) && !string.IsNullOrWhiteSpace(da["Transaction Amount(INR)"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(da["Transaction Amount(INR)"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(DebitCreditIndicator) && "DR".Equals(DebitCreditIndicator.ToUpper()) && !string.IsNullOrWhiteSpace(da["Transaction Amount(INR)"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(da["Transaction Amount(INR)"].ToString());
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
                // Excel helper's result is read.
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
                    // The header row is the first whose first two cells are exactly "No." and
                    // "Transaction ID". Rows above it are collected and removed afterwards, since
                    // removing them inside this foreach would make the enumerator throw. If
                    // nothing matches, every row is removed and the result is an empty list.
                    if ("No.".Equals(da[0].ToString()) && "Transaction ID".Equals(da[1].ToString()))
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
                        // The cell text is trimmed before both the blank test and the rename. A
                        // header cell holding only spaces therefore leaves the default column
                        // name.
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
                    // From the first row whose first cell is exactly empty, that row and every
                    // later row are removed, including any that hold data again further down.
                    // DBNull reads as empty; spaces do not.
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
