/*
 * Loads a cash or bank sheet that carries both local- and foreign-currency amounts into a fixed
 * 21-column table. CreateTableSchema builds those columns in exactly the order of
 * MandatoryColumnNames, so a table it creates passes ValidateInput. ReadData reads the workbook at
 * the given path and turns each sheet row into a result row by position. It then stores the result
 * table as InputDataTable, and GetInputLedgers reads Ledger_Name from that table, so it must run
 * after ReadData.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorLoader
{
    public class CashWithForeignCurrencyPreProcessorLoader : BasePreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CashWithForeignCurrencyPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps a repeated call from duplicating names. The order matters
                // because ValidateInput compares these names position by position.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>()
                {
                    "RowId","CompanyName","Date","Ledger_Name","CreditAccount","DebitAccount","LocalCreditAmount","LocalDebitAmount","ForeignCurrencySymbol","ForeignCreditAmount","ForeignDebitAmount","Narration","Cost_Centre",
                    "Reference_Number","Voucher_Number","Instrument_Number","Instrument_Date","Instrument_Bank_Name","TransactionType","Status","StatusComments"
                });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            try
            {
                DataTable dataTable = new DataTable()
                {
                    Columns =
                    {
                        { "RowId", typeof(int) },
                        { "CompanyName", typeof(string) }
                    }
                };

                DataColumn dataColumn = new DataColumn("Date", typeof(DateTime));
                // The default is today's date at the moment the schema is built and applies only
                // when a row supplies no value. ReadData always supplies both dates.
                dataColumn.DefaultValue = DateTime.Now.Date;

                dataTable.Columns.Add(dataColumn);
                dataTable.Columns.Add("Ledger_Name", typeof(string));
                dataTable.Columns.Add("CreditAccount", typeof(string));
                dataTable.Columns.Add("DebitAccount", typeof(string));
                dataTable.Columns.Add("LocalCreditAmount", typeof(decimal));
                dataTable.Columns.Add("LocalDebitAmount", typeof(decimal));
                dataTable.Columns.Add("ForeignCurrencySymbol", typeof(string));
                dataTable.Columns.Add("ForeignCreditAmount", typeof(decimal));
                dataTable.Columns.Add("ForeignDebitAmount", typeof(decimal));
                dataTable.Columns.Add("Narration", typeof(string));
                dataTable.Columns.Add("Cost_Centre", typeof(string));
                dataTable.Columns.Add("Reference_Number", typeof(string));
                dataTable.Columns.Add("Voucher_Number", typeof(string));
                dataTable.Columns.Add("Instrument_Number", typeof(string));
                DataColumn instrumentDateDataColumn = new DataColumn("Instrument_Date", typeof(DateTime));
                instrumentDateDataColumn.DefaultValue = DateTime.Now.Date;
                dataTable.Columns.Add(instrumentDateDataColumn);
                dataTable.Columns.Add("Instrument_Bank_Name", typeof(string));

                dataTable.Columns.Add("TransactionType", typeof(string));

                dataTable.Columns.Add("Status", typeof(string));
                dataTable.Columns.Add("StatusComments", typeof(string));
                return dataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating table schema for the Cash. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var bankOrCashLedger = new List<string>();
                // Called before ReadData has set InputDataTable, this loop throws
                // NullReferenceException, which is logged and rethrown. Each row contributes one
                // entry, with duplicates and empty names kept.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    bankOrCashLedger.Add(dataRow["Ledger_Name"].ToString());
                }
                // Replaces any earlier list under this key in the shared dictionary and leaves its
                // other keys intact.
                InputLedgers["BankOrCashLedger"] = bankOrCashLedger;
                return InputLedgers;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // The sheet is read with useHeaderRow true and its first remaining row is then
                // dropped. Later lookups use header texts such as Receipt/Deposit_Local Currency
                // as column names, so a sheet missing any of them makes the indexer throw
                // ArgumentException and aborts the whole read.
                DataSet dataSet = ReadExcelData(filePath, true);
                int index = 0;

                DataTable endTableDataTable = dataSet.Tables[0];
                if (endTableDataTable.Rows.Count > 0)
                {
                    endTableDataTable.Rows.RemoveAt(0);
                }

                foreach (DataRow dataRow in endTableDataTable.Rows)
                {
                    // RowId is 1-based over the rows kept, so the first row after the dropped one
                    // gets 1.
                    var rowId = ++index;
                    var companyName = EntityMetadata.CompanyName;

                    var dateValueString = dataRow["Date"].ToString().Trim();

                    var ledgerName = string.Empty;
                    // An empty cell comes back as DBNull, whose ToString is empty, so ledgerName
                    // is then an empty string.
                    if (dataRow["Ledger_Name"] != null)
                    {
                        ledgerName = dataRow["Ledger_Name"].ToString();
                    }

                    var receiptDepositLocal = dataRow["Receipt/Deposit_Local Currency"].ToString().Trim();

                    var paymentWithdrawalLocal = dataRow["Payment/Withdrawal_Local Currency"].ToString().Trim();

                    var receiptDepositInForeign = dataRow["Receipt/Deposit_Foreign Currency"].ToString().Trim();

                    var paymentWithdrawalInForeign = dataRow["Payment/Withdrawal_Foreign Currency"].ToString().Trim();

                    var foreignCurrencySymbol = dataRow["Foreign Currency Symbol"].ToString().Trim();

                    var transactionType = "Receipt";
                    // The type is decided from the local receipt text only: blank, -, 0, 0.0 or
                    // 0.00 give Payment, and anything else gives Receipt. Example: 1500 gives
                    // Receipt, while - gives Payment even when the payment column is empty too.
                    if (string.IsNullOrWhiteSpace(receiptDepositLocal) || "-".Equals(receiptDepositLocal) || "0".Equals(receiptDepositLocal) || "0.0".Equals(receiptDepositLocal) || "0.00".Equals(receiptDepositLocal))
                    {
                        transactionType = "Payment";
                    }

                    var narration = dataRow["Narration"].ToString().Trim();

                    var costCentre = dataRow["Cost_Centre"].ToString().Trim();

                    var referenceNumber = dataRow["Reference_Number"].ToString().Trim();

                    var voucherNumber = dataRow["Voucher_Number"].ToString().Trim();

                    var instrumentNumber = dataRow["Instrument_Number"].ToString().Trim();

                    var instrumentBankName = dataRow["Instrument_Bank_Name"].ToString().Trim();

                    DateTime? instrumentDate = null;
                    // An empty or unparsable instrument date leaves the value null, so the row's
                    // own date is used below.
                    if (DateTime.TryParse(dataRow["Instrument_Date"].ToString().Trim(), out DateTime parsedInstrumentDate))
                    {
                        instrumentDate = parsedInstrumentDate;
                    }

                    DateTime date;
                    // If parsing fails, date stays DateTime.MinValue. A warning is logged for the
                    // row, and an unreadable date is stored as MinValue.
                    if (!DateTime.TryParse(dateValueString, out date))
                    {
                        _logger.Warn("Unable to parse date '" + dateValueString + "' for row " + rowId + " in the cash excel file.");
                    }
                    // Falls back to the transaction date, which may itself be MinValue.
                    instrumentDate = instrumentDate ?? date;

                    decimal amountLocal;
                    // The TryParse results are ignored, so any text that fails to parse, including
                    // - and blanks, becomes 0.
                    decimal.TryParse(receiptDepositLocal, out amountLocal);

                    decimal paymentInLocal;
                    decimal.TryParse(paymentWithdrawalLocal, out paymentInLocal);

                    decimal foreignCreditAmount;
                    decimal.TryParse(receiptDepositInForeign, out foreignCreditAmount);

                    decimal foreignDebitAmount;
                    decimal.TryParse(paymentWithdrawalInForeign, out foreignDebitAmount);

                    // Values are placed by position and must follow the 21 columns of
                    // CreateTableSchema. Receipt amounts land in the debit columns and payment
                    // amounts in the credit columns, local and foreign alike. Example: a local
                    // receipt of 100 is stored as LocalDebitAmount 100 and LocalCreditAmount 0.
                    // The two account columns stay empty and each row starts with status
                    // NotStarted.
                    resultDataTable.Rows.Add(new object[]
                    {
                        rowId,companyName, date, ledgerName,string.Empty,string.Empty,paymentInLocal,amountLocal,foreignCurrencySymbol,foreignDebitAmount,
                        foreignCreditAmount,narration,costCentre,referenceNumber,voucherNumber,instrumentNumber,instrumentDate,instrumentBankName,
                        transactionType, "NotStarted", string.Empty
                    });
                }

                // The result table itself, not a copy, becomes InputDataTable, so later changes to
                // it are seen by GetInputLedgers.
                this.InputDataTable = resultDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reading cash excel file. Exception : " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
