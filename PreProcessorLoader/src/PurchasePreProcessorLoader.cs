/*
 * Loads a purchase spreadsheet into a DataTable and collects the supplier names it holds.
 * CreateTableSchema reads the workbook through the base class, keeps its first sheet in
 * InputDataTable, and builds an empty result table from that sheet's columns plus bookkeeping
 * columns. ReadData then renames the input columns from their first row, drops that row, and
 * copies each remaining row into the result table. GetInputLedgers reads the supplier column of
 * the same InputDataTable. The calls must run in that order, because ReadData and GetInputLedgers
 * rely on the table that CreateTableSchema assigns and on the column names that ReadData sets.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using ExceptionHelper = Utility.ExceptionHelper;

namespace PreProcessorLoader
{
    /// <summary>
    /// Purchase variant of the base loader; PurchaseWithInventoryPreProcessorLoader derives from it
    /// and reuses its CreateTableSchema and ReadData unchanged.
    /// </summary>
    public class PurchasePreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// GetCurrentMethod().DeclaringType resolves to this class during static initialisation, so
        /// entries are logged under PurchasePreProcessorLoader; each subclass declares its own
        /// field for its own overrides.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public PurchasePreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }

        /// <summary>
        /// Fills MandatoryColumnNames with the eight column names a purchase sheet is expected to
        /// carry.
        /// </summary>
        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps repeated calls from appending the same names a second time.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<String>
                    {
                        "RowId",
                        "Voucher_Type",
                        "Invoice_Date",
                        "Invoice_Number",
                        "Supplier_Name",
                        "Supplier_GSTIN",
                        "Place_of_Supply",
                        "Narration",
                    });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw rethrows the original exception with its stack trace after logging,
                // so callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Builds an empty result table whose columns mirror the input sheet, with three columns
        /// forced to fixed types, and records the sheet in InputDataTable for ReadData and
        /// GetInputLedgers.
        /// </summary>
        public override DataTable CreateTableSchema()
        {
            try
            {
                var inputdataSet = ReadExcelData(EntityMetadata.FilePath, true);

                // Only the first sheet of the returned set is used; a set with no tables makes
                // this index throw, and the general handler logs and rethrows it.
                InputDataTable = inputdataSet.Tables[0];

                //To assign ExcelColumnName to HubColumnName for that particular inputs columns
                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = ((System.Data.DataColumn)(dataColumn)).ColumnName;

                    // Invoice_Date, Invoice_Number and Total are typed DateTime, string and
                    // decimal, and every other column keeps its input type. ReadData later assigns
                    // raw cell values into these columns, so a cell that cannot be converted (for
                    // example, text in Invoice_Date) makes that assignment throw.
                    if ("Invoice_Date".Equals(column.ColumnName))
                    {
                        column.DataType = typeof(DateTime);
                    }
                    else if ("Invoice_Number".Equals(column.ColumnName))
                    {
                        column.DataType = typeof(string);
                    }
                    else if ("Total".Equals(column.ColumnName))
                    {
                        column.DataType = typeof(decimal);
                    }
                    else
                    {
                        column.DataType = ((System.Data.DataColumn)(dataColumn)).DataType;
                    }
                    resultDataTable.Columns.Add(column);
                }

                // Bookkeeping columns are added only when the sheet lacks a column of that name; a
                // sheet column with the same name keeps its own type and gets no default value.
                if (!resultDataTable.Columns.Contains("RowId"))
                {
                    DataColumn rowIdColumn = new DataColumn();
                    rowIdColumn.DataType = typeof(int);
                    rowIdColumn.ColumnName = "RowId";
                    resultDataTable.Columns.Add(rowIdColumn);
                }

                if (!resultDataTable.Columns.Contains("CompanyName"))
                {
                    DataColumn companyNameColumn = new DataColumn();
                    companyNameColumn.DataType = typeof(string);
                    companyNameColumn.ColumnName = "CompanyName";
                    resultDataTable.Columns.Add(companyNameColumn);
                }

                if (!resultDataTable.Columns.Contains("TransactionType"))
                {
                    DataColumn transactionTypeColumn = new DataColumn();
                    transactionTypeColumn.DataType = typeof(string);
                    transactionTypeColumn.ColumnName = "TransactionType";
                    // New rows start with an empty TransactionType unless a value is set; ReadData
                    // always sets one.
                    transactionTypeColumn.DefaultValue = string.Empty;
                    resultDataTable.Columns.Add(transactionTypeColumn);
                }

                if (!resultDataTable.Columns.Contains("SupplierDetail"))
                {
                    DataColumn supplierDetailColumn = new DataColumn();
                    // Typed as object so any value can be stored later; it starts as null.
                    supplierDetailColumn.DataType = typeof(object);
                    supplierDetailColumn.ColumnName = "SupplierDetail";
                    supplierDetailColumn.DefaultValue = null;
                    resultDataTable.Columns.Add(supplierDetailColumn);
                }

                if (!resultDataTable.Columns.Contains("Status"))
                {
                    DataColumn statusColumn = new DataColumn();
                    statusColumn.DataType = typeof(string);
                    statusColumn.ColumnName = "Status";
                    // Rows that are added without a Status start as NotStarted, which gives later
                    // steps a fixed starting state.
                    statusColumn.DefaultValue = "NotStarted";
                    resultDataTable.Columns.Add(statusColumn);
                }

                if (!resultDataTable.Columns.Contains("StatusComments"))
                {
                    DataColumn statusCommentsColumn = new DataColumn();
                    statusCommentsColumn.DataType = typeof(string);
                    statusCommentsColumn.ColumnName = "StatusComments";
                    statusCommentsColumn.DefaultValue = string.Empty;
                    resultDataTable.Columns.Add(statusCommentsColumn);
                }

                if (resultDataTable.Columns.Contains("RowId"))
                {
                    // Moves RowId to the first position and shifts the other columns right; for
                    // example, sheet columns A and B followed by an added RowId become RowId, A,
                    // B.
                    resultDataTable.Columns["RowId"].SetOrdinal(0);
                }
                return resultDataTable;
            }
            catch (ExceptionHelper.BlankColumnNameException ex)
            {
                // Blank-column and duplicate-column errors raised inside the try block get their
                // own log message; all three handlers rethrow the exception unchanged.
                var errorMessage = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (ExceptionHelper.DuplicateColumnException ex)
            {
                var errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating table schema for the Purchase. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fills resultDataTable from InputDataTable; the filePath argument is not read here.
        /// CreateTableSchema must have run first, because it assigns InputDataTable.
        /// </summary>
        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // A sheet with no rows has no header row to rename from, so it is rejected before
                // Rows[0] is indexed.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // Row 0 holds the header text. Each input column is renamed to the text in its
                // cell, and the row is then removed so it is not copied as data. The header text
                // must match a column name in resultDataTable, or the copy below throws for the
                // unknown name.
                var headerRecords = InputDataTable.Rows[0];
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    ((System.Data.DataColumn)(dataColumn)).ColumnName = headerRecords[((System.Data.DataColumn)(dataColumn))].ToString();
                }

                InputDataTable.Rows.RemoveAt(0);
                // RowId numbers the data rows from 1 in sheet order; three data rows under the
                // header get 1, 2 and 3.
                var rowId = 0;
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    var targetRow = resultDataTable.NewRow();
                    targetRow["RowId"] = ++rowId;
                    // CompanyName is set before the cell copy and TransactionType after it. A
                    // sheet column named RowId or CompanyName therefore overwrites the generated
                    // value, while the metadata TransactionType is the final value.
                    targetRow["CompanyName"] = EntityMetadata.CompanyName;
                    foreach (DataColumn column in InputDataTable.Columns)
                    {
                        targetRow[column.ColumnName] = dataRow[column];
                    }

                    targetRow["TransactionType"] = EntityMetadata.TransactionType;
                    resultDataTable.Rows.Add(targetRow);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reading purchase excel file. Exception : " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns InputLedgers with PurchasePartyNameLedgers set to the Supplier_Name of every row
        /// of InputDataTable, in row order with duplicates kept; DBNull cells become empty strings.
        /// When it runs after ReadData, the header row is already gone and the column carries its
        /// header name.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var inputLedgerList = new List<string>();
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    inputLedgerList.Add(dataRow["Supplier_Name"].ToString());
                }
                // The indexer replaces any list already stored under this key instead of throwing.
                InputLedgers["PurchasePartyNameLedgers"] = inputLedgerList;
                return InputLedgers;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

    }
}
