/*
 * Converts an IDBI statement file into BankStatementEntity records. GetDataTableForIdbiBankFile
 * drops the first two columns, discards rows above the one that starts with "Srl", names the
 * columns from that row and removes it. GetBankStatementEntities then walks the rows by header
 * name until it meets a blank serial number. The single "Amount (INR)" value goes to Deposit or
 * Withdrawal according to the "Cr/Dr" marker, and rows dated before the configured start are
 * skipped unless all data is requested.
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
    public class IdbiBankCurrentStratergy : IBankStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Its UploadAllData flag bypasses the date filter, and FromDateTime is the filter's lower
        /// bound; both are read for every row.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IdbiBankCurrentStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Returns the kept rows in file order. A failure on any row aborts the whole import rather
        /// than skipping that row.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var idbiBankDataTable = GetDataTableForIdbiBankFile(bankStatementFilePath);

                var bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow idbiBankDataRow in idbiBankDataTable.Rows)
                {
                    var bankStatementEntity = new BankStatementEntity();

                    //check for the blank serial number values. if blank then break from the loop because there are no data.
                    if (string.IsNullOrWhiteSpace(idbiBankDataRow["Srl"].ToString()))
                    {
                        _logger.Info("Reach end of the Idbi bank file for processing.");
                        break;
                    }

                    // The value is truncated to its date. So if FromDateTime carries a time, say
                    // 10:00 on 1 April, every 1 April row counts as midnight and is skipped;
                    // without truncation, a 15:00 row on that day would be kept.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(idbiBankDataRow["Txn Date"].ToString()).Date;

                    // A row is kept when all data is requested or when its date is not before
                    // FromDateTime; skipped rows do not end the loop.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var narration = idbiBankDataRow["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        bankStatementEntity.Narration = narration;
                        // The cheque number is kept separate from the narration. A lone "-"
                        // placeholder is cleared to an empty string, while a blank cell stays as
                        // read.
                        bankStatementEntity.InstrumentNumber = idbiBankDataRow["Cheque No"].ToString();
                        if (!string.IsNullOrWhiteSpace(bankStatementEntity.InstrumentNumber) && "-".Equals(bankStatementEntity.InstrumentNumber))
                        {
                            bankStatementEntity.InstrumentNumber = string.Empty;
                        }

                        // The marker is upper-cased and must equal "CR." or "DR." including the
                        // dot. For example, "Cr." sets Deposit, while "CR" without the dot leaves
                        // both amounts unset.
                        var drCr = idbiBankDataRow["Cr/Dr"].ToString();
                        if (!string.IsNullOrWhiteSpace(drCr) && "CR.".Equals(drCr.ToUpper()) && !string.IsNullOrWhiteSpace(idbiBankDataRow["Amount (INR)"].ToString()))
                            bankStatementEntity.Deposit = Convert.ToDecimal(idbiBankDataRow["Amount (INR)"].ToString());

                        if (!string.IsNullOrWhiteSpace(drCr) && "DR.".Equals(drCr.ToUpper()) && !string.IsNullOrWhiteSpace(idbiBankDataRow["Amount (INR)"].ToString()))
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(idbiBankDataRow["Amount (INR)"].ToString());

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception) when ("Invalid file signature.".Equals(exception.Message))
            {
                // The reader's signature error is matched by its exact message text, logged, and
                // turned into InvalidExcelFileSignatureException.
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
        /// Produces a table whose columns carry the statement's header labels and whose rows lie
        /// only below the header.
        /// </summary>
        private DataTable GetDataTableForIdbiBankFile(string bankStatementFilePath)
        {
            try
            {
                string fileExtension = Path.GetExtension(bankStatementFilePath);

                // A missing extension is logged but not rejected here.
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

                //remove first two colums from the table because there are no data for those columns.
                bankStatementDataTable.Columns.RemoveAt(0);
                // Both calls use index 0 because the columns shift left after the first removal;
                // together they drop the original first and second columns.
                bankStatementDataTable.Columns.RemoveAt(0);

                // Rows are queued and removed after the loop, since removing them during
                // enumeration of Rows would invalidate the enumerator.
                var removeListRows = new List<DataRow>();
                // The "Srl" match is case-sensitive. If no row matches, every row is removed and
                // an empty table is returned.
                foreach (DataRow bankStatementDataRow in bankStatementDataTable.Rows)
                {
                    //skip rows until we find the row which is having Srl as header
                    if ("Srl".Equals(bankStatementDataRow[0].ToString()))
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
                        // Columns with a blank header keep their existing name and stay in the
                        // table; non-blank labels are trimmed before the rename.
                        if (!string.IsNullOrWhiteSpace(headers[column].ToString()))
                        {
                            column.ColumnName = headers[column].ToString().Trim();
                        }
                    }

                    // Removes the header row, so the entity loop sees only transaction rows.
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
