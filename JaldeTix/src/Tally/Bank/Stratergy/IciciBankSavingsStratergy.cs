/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into BankStatementEntity objects.
 * GetDataTableForIciciFile first drops the sheet's first column. It then cuts the rows above the
 * header whose first cells are "S No." and "Value Date", names the columns from that header and
 * removes it. Finally it cuts everything from a "Legends Used in Account Statement" row onward.
 * GetBankStatementEntities reads each row by name, filters by the date settings from the
 * constructor and keeps only positive amounts. Both methods log failures and rethrow them.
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
    public class IciciBankSavingsStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IciciBankSavingsStratergy(BankStatementImportSettings bankStatementImportSettings)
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
                    // .Date puts the transaction at midnight, so a row dated the same day as
                    // FromDateTime is kept only if FromDateTime has no time part. Earlier rows are
                    // skipped unless UploadAllData is set.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["Transaction Date"].ToString()).Date;

                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    bankStatementEntity.Narration = da["Transaction Remarks"].ToString();
                    bankStatementEntity.InstrumentNumber = da["Cheque Number"].ToString();

                    // A cheque number of exactly "-" is stored as empty.
                    if (!string.IsNullOrWhiteSpace(bankStatementEntity.InstrumentNumber) && "-".Equals(bankStatementEntity.InstrumentNumber))
                    {
                        bankStatementEntity.InstrumentNumber = string.Empty;
                    }

                    // These names keep the space before ")" because header cells are trimmed only
                    // at their ends.
                    var debitAmount = da["Withdrawal Amount (INR )"].ToString();

                    var creditAmount = da["Deposit Amount (INR )"].ToString();

                    // Each amount is parsed separately and kept only when above zero, so "0" or a
                    // negative value leaves the field unset. The row is added either way.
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

                // The first column is dropped before any row is checked. The header search and
                // every later da[0] test therefore read what was the sheet's second column.
                if(dataTable.Columns.Count > 0)
                {
                    dataTable.Columns.RemoveAt(0);
                }


                // Remove all the rows until we find the row in our data line with date
                var invalidDataRows = new List<DataRow>();
                foreach (DataRow da in dataTable.Rows)
                {
                    // The header row is the first whose first two cells are exactly "S No." and
                    // "Value Date". Rows above it are gathered and removed in the next loop, since
                    // removing them inside this foreach would make the enumerator throw. With no
                    // match every row goes and the result is an empty list.
                    if ("S No.".Equals(da[0].ToString()) && "Value Date".Equals(da[1].ToString()))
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
                        // Text is trimmed before the blank test and the rename. A header of spaces
                        // keeps its default column name.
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
                    // Rows are removed from the one whose first cell is exactly "Legends Used in
                    // Account Statement" to the end. If no row holds that text, nothing at the
                    // bottom is removed.
                    if("Legends Used in Account Statement".Equals(da[0].ToString()))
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
