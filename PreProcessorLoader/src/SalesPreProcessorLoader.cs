/*
 * Loads a sales spreadsheet into a DataTable and collects the customer names it holds.
 * CreateTableSchema reads the workbook through the base class, keeps its first sheet in
 * InputDataTable, and derives the result schema from it. ReadData renames the input columns from
 * their first row, drops that row, and copies the rest into the result table. GetInputLedgers
 * reads Customer_Name from that same table. Because the steps share InputDataTable and depend on
 * the names ReadData sets, they must run in that order.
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
    /// SalesWithInventoryPreProcessorLoader derives from this class and reuses its schema and row
    /// loading.
    /// </summary>
    public class SalesPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// Resolves to this class at static initialisation, so log entries carry the
        /// SalesPreProcessorLoader name.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public SalesPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        /// <summary>
        /// Lists the eight columns a sales sheet is expected to carry; the customer columns take
        /// the place of the supplier columns used for purchases.
        /// </summary>
        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps repeated calls from adding the names twice.
                MandatoryColumnNames.Clear();

                MandatoryColumnNames.AddRange(new List<String>
                    {
                        "RowId",
                        "Voucher_Type",
                        "Invoice_Date",
                        "Invoice_Number",
                        "Customer_Name",
                        "Customer_GSTIN",
                        "Place_of_Supply",
                        "Narration",
                    });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns InputLedgers with SalesPartyNameLedgers holding the Customer_Name of every row
        /// of InputDataTable, in order and with duplicates kept. When it runs after ReadData, the
        /// header row has been removed and the column carries its header name.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var inputLedgerList = new List<string>();
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    inputLedgerList.Add(dataRow["Customer_Name"].ToString());
                }

                // Assignment through the indexer replaces an existing list under this key rather
                // than throwing.
                InputLedgers["SalesPartyNameLedgers"] = inputLedgerList;

                return InputLedgers;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds an empty result table mirroring the input sheet, with fixed types for three
        /// columns and added bookkeeping columns, and records the sheet in InputDataTable for the
        /// later steps.
        /// </summary>
        public override DataTable CreateTableSchema()
        {
            try
            {
                var inputdataSet = ReadExcelData(EntityMetadata.FilePath, true);

                // Only the first table of the returned set is used; a set with no tables makes
                // this index throw, and the general handler logs that.
                InputDataTable = inputdataSet.Tables[0];

                //To assign ExcelColumnName to HubColumnName for that particular inputs columns
                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = ((System.Data.DataColumn)(dataColumn)).ColumnName;

                    // Invoice_Date becomes DateTime, Invoice_Number string and Total decimal, and
                    // any other column keeps the input type. A cell that ReadData cannot convert
                    // to these types makes its assignment throw.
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

                // Bookkeeping columns are added only when absent, so a sheet column with the same
                // name keeps its own type and no default value.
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
                    transactionTypeColumn.DefaultValue = string.Empty;
                    resultDataTable.Columns.Add(transactionTypeColumn);
                }

                if (!resultDataTable.Columns.Contains("SupplierDetail"))
                {
                    DataColumn supplierDetailColumn = new DataColumn();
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
                    // Rows added without a Status begin as NotStarted; TransactionType and
                    // StatusComments default to empty, and SupplierDetail to null.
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
                    // RowId is moved to position 0 and the other columns shift right.
                    resultDataTable.Columns["RowId"].SetOrdinal(0);
                }

                return resultDataTable;
            }
            catch (ExceptionHelper.DuplicateColumnException ex)
            {
                // Only duplicate-column errors get their own message here; a blank-column error
                // falls through to the general handler. Both handlers rethrow.
                var errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating table schema for the Cash. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fills resultDataTable from InputDataTable and ignores filePath; CreateTableSchema must
        /// have run first to assign InputDataTable.
        /// </summary>
        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // An empty sheet has no header row, so it is rejected before Rows[0] is read.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // Each column is renamed to the text of its cell in row 0, and that row is then
                // removed so it is not copied. The header text must match a column in
                // resultDataTable, or the copy below throws.
                var headerRecords = InputDataTable.Rows[0];
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    ((System.Data.DataColumn)(dataColumn)).ColumnName = headerRecords[((System.Data.DataColumn)(dataColumn))].ToString();
                }

                InputDataTable.Rows.RemoveAt(0);
                // Numbering starts at 1 for the first data row; four data rows receive RowId 1 to
                // 4.
                var rowId = 0;
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    var targetRow = resultDataTable.NewRow();
                    targetRow["RowId"] = ++rowId;
                    // A sheet column named RowId or CompanyName overwrites these generated values
                    // during the copy, while TransactionType is set afterwards and keeps the
                    // metadata value.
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
                _logger.Error("Exception while reading cash excel file. Exception : " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

    }
}
