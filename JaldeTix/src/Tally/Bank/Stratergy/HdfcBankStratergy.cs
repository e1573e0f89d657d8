/*
 * Reads an HDFC statement file into BankStatementEntity records. GetDataTableForHdfcFile loads the
 * first sheet or the CSV and deletes the rows above the "Date"/"Narration" header. It then names
 * the columns from that header, removes the header and the row below it, and cuts off everything
 * from the first row whose first cell is empty. GetBankStatementEntities maps every remaining row,
 * since the table it receives already holds only transaction rows. Rows dated before the
 * configured start are skipped unless all data is requested.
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
    public class HdfcBankStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor. Its UploadAllData and FromDateTime values decide which rows
        /// are kept.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public HdfcBankStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = GetDataTableForHdfcFile(bankStatementFilePath);
                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    // The format must match exactly: two-digit day, two-digit month and two-digit
                    // year separated by slashes. A four-digit year or a time part throws
                    // FormatException, and the general catch rethrows it, which stops the whole
                    // file instead of skipping the row. The null provider means the current
                    // culture decides how the two-digit year is expanded.
                    bankStatementEntity.TransactionDate = DateTime.ParseExact(dataRow["Date"].ToString(), "dd/MM/yy", null);
                    // Only dates strictly before FromDateTime are dropped, unless UploadAllData is
                    // set.
                    if (!BankStatementImportSettings.UploadAllData && BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate)
                        continue; // if already imported the data, then move on
                    // The narration and the reference are copied as they are; the reference is not
                    // appended to the narration here.
                    bankStatementEntity.Narration = dataRow["Narration"].ToString();
                    bankStatementEntity.InstrumentNumber = dataRow["Chq./Ref.No."].ToString();
                    // A blank amount cell leaves that property at its default. A row with numbers
                    // in both cells sets both Deposit and Withdrawal.
                    if (!string.IsNullOrWhiteSpace(dataRow["Deposit Amt."].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Deposit Amt."].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal Amt."].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Withdrawal Amt."].ToString());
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

        private DataTable GetDataTableForHdfcFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;
                // The match ignores case, and only the first table from the Excel reader is used.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelDataV2(bankStatementFilePath, true).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(bankStatementFilePath);
                        break;
                }

                // take only the rows after the data table header
                var rowsToDelete = new List<DataRow>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Both of the first two cells must match exactly, without trimming and with
                    // case, so a title row holding only "Date" is not taken as the header.
                    if ("Date".Equals(dataRow[0].ToString()) && "Narration".Equals(dataRow[1].ToString()))
                    {
                        break;
                    }
                    else
                    {
                        rowsToDelete.Add(dataRow); // delete the rows before the headers.
                    }
                }

                // Rows are removed after the scan, because changing Rows while enumerating it
                // throws InvalidOperationException.
                foreach (var dataRow in rowsToDelete)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                if (dataTable.Rows.Count > 0)
                {
                    DataRow firstRow = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Column names are trimmed so that lookups such as "Deposit Amt." match
                        // even if the file pads the header cells. Blank header cells keep their
                        // default names.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }

                    // This removes the header row that was just turned into column names. Both
                    // removals run only when the table still has rows.
                    dataTable.Rows.RemoveAt(0);
                    dataTable.Rows.RemoveAt(0); //Remove header row 'Statement of account'
                }

                //Remove ending rows together
                var rowsToDelete2 = new List<DataRow>();
                // Once a row with an empty first cell is seen, the flag stays set, so that row and
                // every row after it are removed, even rows that look like transactions. A DBNull
                // cell counts as empty because its ToString() returns "". Example: with the rows
                // date, date, blank, date, only the first two remain.
                bool isRowMatched = false;
                foreach (DataRow row in dataTable.Rows)
                {
                    if (string.Empty.Equals(row[0].ToString()))
                    {
                        isRowMatched = true;
                    }
                    if (isRowMatched)
                    {
                        rowsToDelete2.Add(row);
                    }
                }
                // As with the header scan, rows are removed only after the enumeration has
                // finished.
                foreach (var dataRow in rowsToDelete2)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                return dataTable;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting datatable for amazon file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
