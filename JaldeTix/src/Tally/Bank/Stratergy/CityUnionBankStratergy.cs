/*
 * Turns a statement file ending in ".xls", ".xlsx" or ".csv" into BankStatementEntity objects.
 * GetDataTableForCityUnionBankFile drops the rows above the one whose first cell is "DATE", names
 * the columns from that row and removes it. It trims nothing at the bottom.
 * GetBankStatementEntities stops at the first row with a blank DATE and filters by the date
 * settings given to the constructor. It also joins each cheque number onto the narration and
 * copies DEBIT and CREDIT into Withdrawal and Deposit.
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
    public class CityUnionBankStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public CityUnionBankStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForCityUnionBankFile(bankStatementFilePath);
                var BankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow da in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    // Processing stops at the first row with a blank DATE cell. Every row after it
                    // is ignored, whatever it holds, since no bottom trimming happens when the
                    // table is built.
                    if ( string.IsNullOrWhiteSpace(da["DATE"].ToString()))
                    {
                        this._logger.Info("Reach end of the City Union bank file for processing.");
                        break;
                    }
                    // There is no .Date here, so any time part in the cell is kept and compared
                    // with FromDateTime as it stands.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(da["DATE"].ToString());

                    if (!this.BankStatementImportSettings.UploadAllData && this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                    {
                        continue;
                    }

                    var bankNarration = da["DESCRIPTION"].ToString();

                    // Whitespace-only text becomes empty so the join below cannot start a
                    // narration with spaces.
                    if (string.IsNullOrWhiteSpace(bankNarration))
                    {
                        bankNarration = string.Empty;
                    }

                    bankStatementEntity.Narration = bankNarration;

                    var refNo = da["CHEQUE NO"].ToString();

                    if (string.IsNullOrWhiteSpace(refNo))
                    {
                        refNo = string.Empty;
                    }

                    bankStatementEntity.InstrumentNumber = refNo;

                    // A cheque number is appended after " - ", so "NEFT" and "12345" give "NEFT -
                    // 12345". A blank narration gives just "12345", and a blank cheque number
                    // leaves the narration unchanged.
                    if (!string.IsNullOrWhiteSpace(refNo))
                    {
                        if (!string.IsNullOrWhiteSpace(bankNarration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += refNo;
                    }


                    // A cell of exactly "-" means no amount. A row with numbers in both DEBIT and
                    // CREDIT gets both fields set.
                    if (!string.IsNullOrWhiteSpace(da["DEBIT"].ToString()) && "-".Equals(da["DEBIT"].ToString()) == false)
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(da["DEBIT"].ToString());

                    if (!string.IsNullOrWhiteSpace(da["CREDIT"].ToString()) && "-".Equals(da["CREDIT"].ToString()) == false)
                        bankStatementEntity.Deposit = Convert.ToDecimal(da["CREDIT"].ToString());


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

        private DataTable GetDataTableForCityUnionBankFile(string bankStatementFilePath)
        {
            try
            {
                var extension = Path.GetExtension(bankStatementFilePath);

                if (string.IsNullOrWhiteSpace(extension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;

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
                    // The header row is the first whose first cell is exactly "DATE", case
                    // included. Rows above it are gathered and removed in the next loop, because
                    // removing them inside this foreach would make the enumerator throw. With no
                    // match every row goes and the caller gets an empty list.
                    if ("DATE".Equals(da[0].ToString()))
                    {
                        break;
                    }
                    invalidDataRows.Add(da);
                }
                foreach (var da in invalidDataRows)
                {
                    dataTable.Rows.Remove(da);
                }

                // Make column name as the first row for City Union bank file.
                if (dataTable.Rows.Count > 0)
                {
                    var dtRow = dataTable.Rows[0];

                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Header text is trimmed before use, so " DEBIT " names the column
                        // "DEBIT". A blank header cell leaves the column's default name.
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
                this._logger.Error("Exception while getting datatable for City Union bank file. Exception: " + e.GetExceptionDetail());
                throw;
            }
        }

    }
}
