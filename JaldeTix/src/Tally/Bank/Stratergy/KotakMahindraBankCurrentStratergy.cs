/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into BankStatementEntity objects.
 * GetDataTableForKotakMahindraBankFile drops the rows above the one whose first cell is "Sl. No.",
 * names the columns from it and removes it. It trims nothing at the bottom.
 * GetBankStatementEntities instead stops at an "Opening balance" row and filters by the date
 * settings given to the constructor. It copies the Withdrawal and Deposit cells, where "-" means
 * no amount. Both methods log failures and rethrow them.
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
    public class KotakMahindraBankCurrentStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public KotakMahindraBankCurrentStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForKotakMahindraBankFile(bankStatementFilePath);
                var BankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow da in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    // Processing stops at the first row whose "Sl. No." cell is exactly "Opening
                    // balance". That row and everything below it are ignored.
                    if("Opening balance".Equals(da["Sl. No."].ToString()))
                    {
                        this._logger.Info("Reach end of the kotak mahindra bank file for processing.");
                        break;
                    }
                    // The time part is kept, so the filter compares full timestamps. A row is
                    // skipped when its value is earlier than FromDateTime, unless UploadAllData is
                    // set.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["Date"].ToString());

                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    var bankNarration = da["Description"].ToString();

                    // Whitespace-only narration is stored as empty.
                    if (string.IsNullOrWhiteSpace(bankNarration))
                    {
                        bankNarration = string.Empty;
                    }

                    bankStatementEntity.Narration = bankNarration;
                    bankStatementEntity.InstrumentNumber = da["Chq / Ref number"].ToString();

                    // A reference of exactly "-" is stored as an empty instrument number.
                    if (!string.IsNullOrWhiteSpace(bankStatementEntity.InstrumentNumber) && "-".Equals(bankStatementEntity.InstrumentNumber))
                    {
                        bankStatementEntity.InstrumentNumber = string.Empty;
                    }

                    // A cell of exactly "-" means no amount. Numbers in both columns set both
                    // fields.
                    if (!string.IsNullOrWhiteSpace(da["Withdrawal"].ToString()) && "-".Equals(da["Withdrawal"].ToString()) == false)
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(da["Withdrawal"].ToString());

                    if (!string.IsNullOrWhiteSpace(da["Deposit"].ToString()) && "-".Equals(da["Deposit"].ToString()) == false)
                        bankStatementEntity.Deposit = Convert.ToDecimal(da["Deposit"].ToString());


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

        private DataTable GetDataTableForKotakMahindraBankFile(string bankStatementFilePath)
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
                        dataTable = new ExcelDataHelper().ReadExcelDataV2(bankStatementFilePath, false).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(bankStatementFilePath);
                        break;
                }

                // Remove all the rows until we find the row in our data line with date
                var invalidDataRows = new List<DataRow>();
                foreach (DataRow da in dataTable.Rows)
                {
                    // The header row is the first whose first cell is exactly "Sl. No.". Rows
                    // above it are gathered and removed in the next loop, because removing them
                    // during this foreach would make the enumerator throw. With no match every row
                    // is removed and the caller gets an empty list.
                    if ("Sl. No.".Equals(da[0].ToString()))
                    {
                        break;
                    }
                    invalidDataRows.Add(da);
                }
                foreach (var da in invalidDataRows)
                {
                    dataTable.Rows.Remove(da);
                }

                // Make column name as the first row for kotak mahindra bank file.
                if (dataTable.Rows.Count > 0)
                {
                    var dtRow = dataTable.Rows[0];

                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // A header cell of only spaces counts as blank and keeps the default
                        // column name. Other text is trimmed before it becomes the name.
                        if (!string.IsNullOrWhiteSpace(dtRow[column].ToString()))
                        {
                            column.ColumnName = dtRow[column].ToString().Trim();
                        }
                    }
                    // Only the header row is removed, leaving the data rows from index 0.
                    dataTable.Rows.RemoveAt(0);
                }
                // Remove all the rows until we find the row in our data line with date ends here.

                return dataTable;
            }
            catch (Exception e)
            {
                this._logger.Error("Exception while getting datatable for Kotak Mahindra bank file. Exception: " + e.GetExceptionDetail());
                throw;
            }
        }
    }
}
