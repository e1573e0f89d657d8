/*
 * Converts the first sheet of a cash or bank workbook into rows of an 18-column result table and
 * then collects the ledger names from those rows. The base constructor calls SetMandatoryColumns,
 * which fills the expected column names. ReadData reads the workbook through the base
 * ReadExcelData, turns each remaining row into one result row, and stores the filled table in
 * InputDataTable. GetInputLedgers reads Ledger_Name from that table and writes the list into the
 * caller's dictionary. ReadData adds values by position, so the mandatory list, CreateTableSchema
 * and the row array in ReadData must keep the same column order.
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
    /// <summary>
    /// Loader for cash or bank entries in a single currency. The row layout matches the 18
    /// mandatory columns by position.
    /// </summary>
    public class CashPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// This logger is separate from the base class logger, so errors logged in this class are
        /// tagged with this type.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The body is empty because the base constructor has already filled MandatoryColumnNames
        /// through the override below.
        /// </summary>
        public CashPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first means a repeated call replaces the list instead of appending to
                // it. The base ValidateInput compares these 18 names, by position, with the first
                // 18 columns of a table.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>()
                {
                    "RowId","CompanyName","Date","Ledger_Name","CreditAccount","DebitAccount","CreditAmount","DebitAmount","Narration","Cost_Centre",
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
                // Rows.Add(object[]) in ReadData assigns values by index, so the column order here
                // must match both the mandatory names and that array.
                DataTable dataTable = new DataTable()
                {
                    Columns =
                    {
                        { "RowId", typeof(int) },
                        { "CompanyName", typeof(string) }
                    }
                };

                DataColumn dataColumn = new DataColumn("Date", typeof(DateTime));
                // The default is fixed at schema-build time as today's date.
                dataColumn.DefaultValue = DateTime.Now.Date;

                dataTable.Columns.Add(dataColumn);
                dataTable.Columns.Add("Ledger_Name", typeof(string));
                dataTable.Columns.Add("CreditAccount", typeof(string));
                dataTable.Columns.Add("DebitAccount", typeof(string));
                // CreditAmount receives the payment value and DebitAmount receives the receipt
                // value. ReadData swaps them on purpose.
                dataTable.Columns.Add("CreditAmount", typeof(decimal));
                dataTable.Columns.Add("DebitAmount", typeof(decimal));
                dataTable.Columns.Add("Narration", typeof(string));
                dataTable.Columns.Add("Cost_Centre", typeof(string));
                dataTable.Columns.Add("Reference_Number", typeof(string));
                dataTable.Columns.Add("Voucher_Number", typeof(string));
                dataTable.Columns.Add("Instrument_Number", typeof(string));
                DataColumn instrumentDateDataColumn = new DataColumn("Instrument_Date", typeof(DateTime));
                // ReadData always supplies a non-null instrument date, so this default matters
                // only for rows added in some other way.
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
                // Valid only after ReadData has set InputDataTable. One ledger name is added per
                // row, duplicates included.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    bankOrCashLedger.Add(dataRow["Ledger_Name"].ToString());
                }
                // This overwrites any earlier "BankOrCashLedger" entry. Other keys in the caller's
                // dictionary are left unchanged.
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
                // The lookups below use the source sheet's header names, such as "Receipt/Deposit"
                // and "Payment/Withdrawal", which differ from the result schema's names.
                DataSet dataSet = ReadExcelData(filePath, true);
                int index = 0;

                // A workbook with no tables throws here. The exception is logged and rethrown by
                // the catch below.
                DataTable endTableDataTable = dataSet.Tables[0];
                // The first data row of the first sheet is discarded before numbering starts, so
                // RowId 1 is the sheet's second data row.
                if (endTableDataTable.Rows.Count > 0)
                {
                    endTableDataTable.Rows.RemoveAt(0);
                }

                foreach (DataRow dataRow in endTableDataTable.Rows)
                {
                    // Pre-increment makes the first kept row RowId 1.
                    var rowId = ++index;
                    // Every row takes its company name from the entity metadata, not from the
                    // sheet.
                    var companyName = EntityMetadata.CompanyName;

                    var dateValueString = dataRow["Date"].ToString().Trim();

                    var ledgerName = string.Empty;
                    // Always true for a DataRow indexer. A blank cell yields an empty name through
                    // DBNull.ToString().
                    if (dataRow["Ledger_Name"] != null)
                    {
                        ledgerName = dataRow["Ledger_Name"].ToString();
                    }

                    // If the sheet has no column with this exact name, the indexer throws and the
                    // whole read fails.
                    var bankOrCashCredit = dataRow["Receipt/Deposit"].ToString().Trim();

                    var bankOrCashDebit = dataRow["Payment/Withdrawal"].ToString().Trim();

                    var transactionType = "Receipt";
                    // Payment when "Receipt/Deposit" is blank, "-", "0", "0.0" or "0.00". Any
                    // other text, even non-numeric text, makes the row a Receipt.
                    if (string.IsNullOrWhiteSpace(bankOrCashCredit) || "-".Equals(bankOrCashCredit) || "0".Equals(bankOrCashCredit) || "0.0".Equals(bankOrCashCredit) || "0.00".Equals(bankOrCashCredit))
                    {
                        // For example, "1500" or "abc" gives Receipt, while "" or "0.00" gives
                        // Payment.
                        transactionType = "Payment";
                    }

                    var narration = dataRow["Narration"].ToString().Trim();

                    var costCentre = dataRow["Cost_Centre"].ToString().Trim();

                    var referenceNumber = dataRow["Reference_Number"].ToString().Trim();

                    var voucherNumber = dataRow["Voucher_Number"].ToString().Trim();

                    var instrumentNumber = dataRow["Instrument_Number"].ToString().Trim();

                    var instrumentBankName = dataRow["Instrument_Bank_Name"].ToString().Trim();

                    DateTime? instrumentDate = null;
                    // A blank or unparsable instrument date leaves instrumentDate null until the
                    // fallback below.
                    if (DateTime.TryParse(dataRow["Instrument_Date"].ToString().Trim(), out DateTime parsedInstrumentDate))
                    {
                        instrumentDate = parsedInstrumentDate;
                    }

                    DateTime date;
                    // An unparsable date becomes DateTime.MinValue, is logged and is stored as such.
                    if (!DateTime.TryParse(dateValueString, out date))
                    {
                        _logger.Warn("Unable to parse date '" + dateValueString + "' for row " + rowId + " in the cash excel file.");
                    }
                    // After this line instrumentDate is never null. If both dates fail to parse,
                    // it is DateTime.MinValue.
                    instrumentDate = instrumentDate ?? date;

                    decimal amountLocal;
                    // Failed parses leave 0.
                    decimal.TryParse(bankOrCashCredit, out amountLocal);

                    decimal paymentInLocal;
                    // For example, Receipt/Deposit "250.50" with a blank Payment/Withdrawal gives
                    // amountLocal 250.50, paymentInLocal 0 and type Receipt. The stored row then
                    // has CreditAmount 0 and DebitAmount 250.50, with empty CreditAccount and
                    // DebitAccount and Status "NotStarted".
                    decimal.TryParse(bankOrCashDebit, out paymentInLocal);

                    // Positional insert. Payment fills CreditAmount and receipt fills DebitAmount,
                    // so this order is tied to CreateTableSchema.
                    resultDataTable.Rows.Add(new object[]
                    {
                        rowId,companyName, date, ledgerName,string.Empty,string.Empty,paymentInLocal,amountLocal,narration,costCentre,referenceNumber,
                        voucherNumber,instrumentNumber,instrumentDate,instrumentBankName,transactionType, "NotStarted", string.Empty
                    });
                }

                // This is assigned only after every row has been added. If a row throws,
                // InputDataTable keeps its earlier value, but resultDataTable may already hold the
                // rows added before the failure.
                this.InputDataTable = resultDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reading cash excel file. Exception : " + ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw rethrows the same exception with its stack trace, so callers see
                // the original failure after it has been logged.
                throw;
            }
        }
    }
}
