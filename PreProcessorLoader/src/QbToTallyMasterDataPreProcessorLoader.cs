/*
 * Loads a spreadsheet whose rows carry Name, Tally_Parent_Name, Qb_Parent_Name, Credit and Debit
 * values into a DataTable, and gathers the three name columns as ledger lists. CreateTableSchema
 * reads the workbook through the base class, keeps its first sheet in InputDataTable, and derives
 * the result schema from it. ReadData turns the first row into column names and copies the other
 * rows. GetInputLedgers then reads the named columns from that same table. These steps share
 * InputDataTable and must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessEntity.Interface;
using log4net;
using Utility;
using ExceptionHelper = Utility.ExceptionHelper;

namespace PreProcessorLoader
{
    /// <summary>
    /// Derives directly from the base loader and overrides every step itself.
    /// </summary>
    public class QbToTallyMasterDataPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// Resolves to this class at static initialisation, so its entries are logged under
        /// QbToTallyMasterDataPreProcessorLoader.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public QbToTallyMasterDataPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        /// <summary>
        /// Lists the six columns a master-data sheet is expected to carry.
        /// </summary>
        public override void SetMandatoryColumns()
        {
            try
            {
                // Cleared before filling so that a second call does not append the names again.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<String>
                    {
                        "RowId",
                        "Name",
                        "Tally_Parent_Name",
                        "Qb_Parent_Name",
                        "Credit",
                        "Debit"
                    });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Logs and then rethrows with a bare throw, which keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Builds an empty result table that mirrors the sheet's columns and adds the bookkeeping
        /// columns that the later steps write to.
        /// </summary>
        public override DataTable CreateTableSchema()
        {
            try
            {
                var inputdataSet = ReadExcelData(EntityMetadata.FilePath, true);

                // Only the first sheet is kept, and it stays in InputDataTable for ReadData and
                // GetInputLedgers.
                InputDataTable = inputdataSet.Tables[0];

                //To assign ExcelColumnName to HubColumnName for that particular inputs columns
                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = ((System.Data.DataColumn)(dataColumn)).ColumnName;

                    // The same typing rules as the transaction loaders apply: a column named
                    // Invoice_Date, Invoice_Number or Total gets DateTime, string or decimal, and
                    // any other column, Credit and Debit included, keeps the type of the input
                    // column.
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

                // Each bookkeeping column is added only if the sheet does not already supply one
                // of that name, so a sheet column keeps its own type and has no default.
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
                    // Blank until ReadData writes the metadata value.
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
                    // A row added without a Status starts as NotStarted.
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
                    // RowId is placed first and the remaining columns keep their relative order.
                    resultDataTable.Columns["RowId"].SetOrdinal(0);
                }
                return resultDataTable;
            }
            catch (ExceptionHelper.BlankColumnNameException ex)
            {
                // Blank and duplicate column errors get distinct log text; every handler rethrows
                // after logging.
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
        /// Copies the sheet rows into resultDataTable; filePath is unused. This method depends on
        /// InputDataTable, which CreateTableSchema assigns.
        /// </summary>
        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // Without a first row there are no header names, so an empty sheet is rejected
                // here.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // The first row's text becomes each column's name and the row is then removed.
                // Each header must equal a column name in resultDataTable, or the copy loop throws
                // on the unknown name.
                var headerRecords = InputDataTable.Rows[0];
                foreach (var dataColumn in InputDataTable.Columns)
                {
                    ((System.Data.DataColumn)(dataColumn)).ColumnName = headerRecords[((System.Data.DataColumn)(dataColumn))].ToString();
                }

                InputDataTable.Rows.RemoveAt(0);
                // RowId counts data rows from 1; a sheet with a header and two accounts yields
                // RowId 1 and 2.
                var rowId = 0;
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    var targetRow = resultDataTable.NewRow();
                    targetRow["RowId"] = ++rowId;
                    // A sheet column called CompanyName or RowId is copied after these assignments
                    // and replaces them, whereas TransactionType is written after the copy and
                    // keeps the metadata value.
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
        /// Builds three parallel lists, one entry per row of InputDataTable in row order, and
        /// stores them under keys named after their source columns. After ReadData the header row
        /// is already removed; DBNull cells become empty strings.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var tallyParentNameLedgerList = new List<string>();
                var qbParentNameLedgerList = new List<string>();
                var nameLedgerList = new List<string>();
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    tallyParentNameLedgerList.Add(dataRow["Tally_Parent_Name"].ToString());
                    qbParentNameLedgerList.Add(dataRow["Qb_Parent_Name"].ToString());
                    nameLedgerList.Add(dataRow["Name"].ToString());
                }
                // Indexer assignment overwrites any list already held under these keys.
                InputLedgers["Tally_Parent_Name"] = tallyParentNameLedgerList;
                InputLedgers["Qb_Parent_Name"] = qbParentNameLedgerList;
                InputLedgers["Name"] = nameLedgerList;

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
