/*
 * Loads a master-data spreadsheet of ledgers into a result DataTable and collects the ledger and
 * parent names in it. CreateTableSchema must run first. It reads the workbook, keeps the first
 * sheet in InputDataTable and returns an empty result table whose columns mirror the sheet plus
 * bookkeeping columns. ReadData then treats the sheet's first row as the header, renames the input
 * columns from it, and copies every later row into the result table with a running RowId.
 * GetInputLedgers reads Parent and Name from that same InputDataTable, so it sees whatever names
 * and rows the earlier calls left there.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility.ExceptionHelper;
namespace PreProcessorLoader
{
    public class MasterDataPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// Static and shared by all instances, and named after this class, so its entries stand
        /// apart from those of the other loaders.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MasterDataPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }

        /// <summary>
        /// Clears the inherited list before adding, so repeated calls leave the same five names
        /// instead of appending duplicates.
        /// </summary>
        public override void SetMandatoryColumns()
        {

            try
            {
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>
                {

                    "RowId",
                    "Name",
                    "Parent",
                    "Credit",
                    "Debit"
                });

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Exceptions of the blank-column and duplicate-column types get their own log message.
        /// Every exception, of any type, is logged and rethrown unchanged, so the caller still sees
        /// the original failure.
        /// </summary>
        public override DataTable CreateTableSchema()
        {
            try
            {


                DataSet ds = ReadExcelData(EntityMetadata.FilePath, true);

                // Only the first sheet is used. A DataSet with no tables makes this index throw,
                // and the general catch logs and rethrows it.
                InputDataTable = ds.Tables[0];

                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();

                foreach (DataColumn column in InputDataTable.Columns)
                {
                    DataColumn myDataColumn = new DataColumn();
                    myDataColumn.ColumnName = column.ColumnName;

                    // Three names get a fixed type whatever the sheet held: Invoice_Date becomes
                    // DateTime, Invoice_Number becomes string and Total becomes decimal. Every
                    // other column keeps the sheet column's type, and values copied in ReadData
                    // must convert to these types.
                    if ("Invoice_Date".Equals(myDataColumn.ColumnName))
                        myDataColumn.DataType = typeof(DateTime);

                    else if ("Invoice_Number".Equals(myDataColumn.ColumnName))
                        myDataColumn.DataType = typeof(string);

                    else if ("Total".Equals(myDataColumn.ColumnName))
                        myDataColumn.DataType = typeof(decimal);

                    else
                        myDataColumn.DataType = column.DataType;

                    resultDataTable.Columns.Add(myDataColumn);
                }

                // Each bookkeeping column is added only when the sheet has no column of that name.
                // A sheet column already called Status keeps the sheet's type and gets no
                // NotStarted default.
                if (!resultDataTable.Columns.Contains("RowId"))
                {
                    DataColumn RowId = new DataColumn();


                    RowId.DataType = typeof(int);
                    RowId.ColumnName = "RowId";

                    resultDataTable.Columns.Add(RowId);
                }

                if (!resultDataTable.Columns.Contains("CompanyName"))
                {
                    DataColumn companyName = new DataColumn();

                    companyName.DataType = typeof(string);
                    companyName.ColumnName = "CompanyName";

                    resultDataTable.Columns.Add(companyName);
                }

                if (!resultDataTable.Columns.Contains("TransactionType"))
                {
                    DataColumn transactionType = new DataColumn();

                    transactionType.DataType = typeof(string);
                    transactionType.ColumnName = "TransactionType";
                    transactionType.DefaultValue = string.Empty;

                    resultDataTable.Columns.Add(transactionType);
                }

                if (!resultDataTable.Columns.Contains("SupplierDetail"))
                {
                    DataColumn supplierDetail = new DataColumn();

                    supplierDetail.DataType = typeof(object);
                    supplierDetail.ColumnName = "SupplierDetail";
                    supplierDetail.DefaultValue = null;
                    resultDataTable.Columns.Add(supplierDetail);
                }

                if (!resultDataTable.Columns.Contains("Status"))
                {
                    DataColumn status = new DataColumn();

                    status.DataType = typeof(string);
                    status.ColumnName = "Status";
                    // NewRow fills these defaults into every result row: Status is NotStarted,
                    // TransactionType and StatusComments are empty.
                    status.DefaultValue = "NotStarted";
                    resultDataTable.Columns.Add(status);
                }

                if (!resultDataTable.Columns.Contains("StatusComments"))
                {
                    DataColumn statusComments = new DataColumn();

                    statusComments.DataType = typeof(string);
                    statusComments.ColumnName = "StatusComments";
                    statusComments.DefaultValue = string.Empty;
                    resultDataTable.Columns.Add(statusComments);
                }

                // RowId always exists here, from the sheet or from the block above, so it always
                // moves to position zero. The other columns keep their relative order.
                if (resultDataTable.Columns.Contains("RowId"))
                {
                    resultDataTable.Columns["RowId"].SetOrdinal(0);
                }

                return resultDataTable;
            }
            catch (BlankColumnNameException exception)
            {
                string message = "Blank column exist in input data table. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException exception)
            {
                string message = "Duplicate column exist in input data table. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating table schema for the Purchase. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // A sheet with no rows has no header row to rename from, so it is rejected before
                // row zero is indexed.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }
                // Get first row from InputDataTable
                DataRow firstRow = InputDataTable.Rows[0];

                // Update column names based on first row values
                foreach (DataColumn col in InputDataTable.Columns)
                {
                    // Each column takes the text of its first-row cell as its name. Two cells with
                    // the same text make the rename throw, because a table cannot hold two columns
                    // of one name.
                    col.ColumnName = firstRow[col].ToString();
                }

                // Remove first row
                InputDataTable.Rows.RemoveAt(0);


                // The counter is pre-incremented, so three data rows left after the header is
                // removed get RowId 1, 2 and 3.
                int uniqueRowId = 0;

                foreach (DataRow invoiceDetail in InputDataTable.Rows)
                {
                    DataRow resultRow = resultDataTable.NewRow();
                    resultRow["RowId"] = ++uniqueRowId;
                    resultRow["CompanyName"] = EntityMetadata.CompanyName;

                    foreach (DataColumn invoiceDetailColumn in InputDataTable.Columns)
                    {
                        // Values are matched to result columns by name, so each renamed input
                        // column must exist in resultDataTable or this indexer throws. RowId and
                        // CompanyName are set before this loop, so an input column with either
                        // name overwrites them.
                        resultRow[invoiceDetailColumn.ColumnName] = invoiceDetail[invoiceDetailColumn];
                    }

                    // This is set after the copy loop, so it overrides any TransactionType value
                    // the sheet carried.
                    resultRow["TransactionType"] = EntityMetadata.TransactionType;

                    resultDataTable.Rows.Add(resultRow);
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while reading purchase excel file. Exception : " + Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds two parallel lists, where index i of each comes from the same row. Repeats are
        /// kept, and an empty cell gives an empty string.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {

            try
            {
                List<string> parentLedgers = new List<string>();
                List<string> ledgers = new List<string>();
                foreach (DataRow dr in InputDataTable.Rows)
                {
                    parentLedgers.Add(dr["Parent"].ToString());
                    ledgers.Add(dr["Name"].ToString());

                }
                // Assigning by key replaces earlier lists under these keys and leaves the other
                // keys untouched. A missing Parent or Name column makes the row lookup throw,
                // which is logged and rethrown.
                InputLedgers["Parent"] = parentLedgers;
                InputLedgers["Name"] = ledgers;
                return InputLedgers;

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
