/*
 * Loads a journal sheet in which each row carries one ledger, and turns it into a typed result
 * table with bookkeeping columns. CreateTableSchema must run first. It reads the workbook, keeps
 * the first sheet in InputDataTable, removes that sheet's first row and derives the schema from
 * the columns that are left. GetInputLedgers then collects every ledger name from the Ledger_Name
 * columns. ReadData copies each row into the result table with a running row number, the company
 * and the transaction type.
 */
using BusinessEntity.Interface;
using Utility;
using Utility.ExceptionHelper;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace PreProcessorLoader
{
    public class JournalByRowPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// Logger named after this class. It is used only to record failures before the exception
        /// is rethrown.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public JournalByRowPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps exactly these four names after every call.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() { 
                    "RowId",
                    "Voucher_Type",
                    "Date",
                    "Voucher_Number"
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        protected override void SetUpInputDataTable(DataTable rawDataTable)
        {
            try
            {
                // With no rows there is nothing to discard, so this stops with a request for
                // column names before RemoveAt could throw an index error.
                if (rawDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // Removing the first row changes InputDataTable itself, so the schema, ledger list
                // and copied rows all see the sheet without that row.
                rawDataTable.Rows.RemoveAt(0);
            }
            catch (BlankColumnNameException ex)
            {
                // The catches differ only in the logged message; every one rethrows the original
                // exception.
                string message = $"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException ex)
            {
                string message = $"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                string message = $"Exception while setting up input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            try
            {
                // Reading the file happens only here, which is why GetInputLedgers and ReadData
                // depend on this method having run. Only the first sheet is used.
                var inputDataSet = ReadExcelData(EntityMetadata.FilePath, true);

                InputDataTable = inputDataSet.Tables[0];

                SetUpInputDataTable(InputDataTable);

                var tableSchema = new DataTable();
                foreach (DataColumn columnSchema in InputDataTable.Columns)
                {
                    var dataColumn = new DataColumn();
                    dataColumn.ColumnName = columnSchema.ColumnName;
                    // "Date", matched exactly, becomes DateTime. Any name beginning with
                    // Debit_Amount or Credit_Amount, such as Credit_Amount_1, becomes decimal. All
                    // other columns keep their read type, and ReadData throws if a cell cannot be
                    // stored in its column's type.
                    if ("Date".Equals(dataColumn.ColumnName))
                    {
                        dataColumn.DataType = typeof(DateTime);
                    }
                    else if (dataColumn.ColumnName.StartsWith("Debit_Amount") || dataColumn.ColumnName.StartsWith("Credit_Amount"))
                    {
                        dataColumn.DataType = typeof(decimal);
                    }
                    else
                    {
                        dataColumn.DataType = columnSchema.DataType;
                    }
                    tableSchema.Columns.Add(dataColumn);
                }

                // Each bookkeeping column is appended only when the sheet lacks one with that
                // name. Status defaults to NotStarted, TransactionType and StatusComments default
                // to empty text, and a sheet-supplied column keeps its own type and has no
                // default.
                if (!tableSchema.Columns.Contains("RowId"))
                {
                    var dataColumn = new DataColumn();
                    dataColumn.DataType = typeof(int);
                    dataColumn.ColumnName = "RowId";
                    tableSchema.Columns.Add(dataColumn);
                }

                if (!tableSchema.Columns.Contains("CompanyName"))
                {
                    var dataColumn = new DataColumn();
                    dataColumn.DataType = typeof(string);
                    dataColumn.ColumnName = "CompanyName";
                    tableSchema.Columns.Add(dataColumn);
                }

                if (!tableSchema.Columns.Contains("TransactionType"))
                {
                    var dataColumn = new DataColumn();
                    dataColumn.DataType = typeof(string);
                    dataColumn.ColumnName = "TransactionType";
                    dataColumn.DefaultValue = string.Empty;
                    tableSchema.Columns.Add(dataColumn);
                }

                if (!tableSchema.Columns.Contains("Status"))
                {
                    var dataColumn = new DataColumn();
                    dataColumn.DataType = typeof(string);
                    dataColumn.ColumnName = "Status";
                    dataColumn.DefaultValue = "NotStarted";
                    tableSchema.Columns.Add(dataColumn);
                }

                if (!tableSchema.Columns.Contains("StatusComments"))
                {
                    var dataColumn = new DataColumn();
                    dataColumn.DataType = typeof(string);
                    dataColumn.ColumnName = "StatusComments";
                    dataColumn.DefaultValue = string.Empty;
                    tableSchema.Columns.Add(dataColumn);
                }
                // Puts RowId first in the schema, wherever it was before.
                if (tableSchema.Columns.Contains("RowId"))
                {
                    tableSchema.Columns["RowId"].SetOrdinal(0);
                }
                return tableSchema;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while creating table schema for the Cash. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                List<string> allLedgers = new List<string>();

                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    foreach (DataColumn inputDataColumn in InputDataTable.Columns)
                    {
                        // This is a prefix match, so Ledger_Name, Ledger_Name_1 and similar
                        // columns all count. Blank, whitespace-only and DBNull cells are skipped,
                        // and duplicates are kept in row-then-column order. Example: two rows both
                        // naming "Cash" add "Cash" twice.
                        if (inputDataColumn.ColumnName.StartsWith("Ledger_Name") && !string.IsNullOrWhiteSpace(inputDataRow[inputDataColumn].ToString()))
                        {
                            allLedgers.Add(inputDataRow[inputDataColumn].ToString());
                        }
                    }
                }
                // Replaces any earlier ALL_LEDGERS entry and returns the same shared dictionary,
                // not a copy.
                InputLedgers["ALL_LEDGERS"] = allLedgers;
                return InputLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // An empty table returns quietly without touching resultDataTable.
                if (InputDataTable.Rows.Count == 0)
                {
                    return;
                }

                var counter = 0;
                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    var newRow = resultDataTable.NewRow();
                    // RowId numbers rows from 1 in sheet order. The copy loop below writes every
                    // sheet column by name, so a sheet RowId or CompanyName column overwrites
                    // these values, and a sheet column missing from resultDataTable makes the copy
                    // throw.
                    newRow["RowId"] = ++counter;
                    newRow["CompanyName"] = EntityMetadata.CompanyName;
                    foreach (DataColumn inputDataColumn in InputDataTable.Columns)
                    {
                        newRow[inputDataColumn.ColumnName] = inputDataRow[inputDataColumn];
                    }
                    // This is assigned after the copy, so it overrides any sheet TransactionType
                    // value. Status and StatusComments keep resultDataTable's defaults.
                    newRow["TransactionType"] = EntityMetadata.TransactionType;
                    resultDataTable.Rows.Add(newRow);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reading cash excel file. Exception : {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
