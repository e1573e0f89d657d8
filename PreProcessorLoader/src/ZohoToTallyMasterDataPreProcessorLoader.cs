/*
 * Loads a master-data sheet into a result table for import; each row holds a name, its Tally and
 * Zoho parent names, and Credit and Debit columns. CreateTableSchema must run first. It reads the
 * Excel file into the shared InputDataTable and returns an empty table with the same column names
 * plus bookkeeping columns: RowId, CompanyName, TransactionType, SupplierDetail, Status and
 * StatusComments. ReadData then treats the first row of InputDataTable as the real column names,
 * drops that row, and copies each remaining row into the caller's table. GetInputLedgers scans
 * InputDataTable for parent and account names. Every method logs errors and rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.ExceptionHelper;

namespace PreProcessorLoader
{
    public class ZohoToTallyMasterDataPreProcessorLoader : BasePreProcessorLoader
    {
        #region Private Variables

        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor

        public ZohoToTallyMasterDataPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }

        #endregion

        #region Public Methods

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps repeated calls from doubling the six names.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>
                {
                    "RowId",
                    "Name",
                    "Tally_Parent_Name",
                    "Zoho_Parent_Name",
                    "Credit",
                    "Debit"
                }
                );
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while calling SetMandatoryColumns. Exception: " +
                    ExceptionUtility.GetExceptionDetail(exp)
                    );
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            try
            {
                // The table read here is kept in InputDataTable, and ReadData and GetInputLedgers
                // both work on this same instance, so this call must come first. An empty data set
                // makes Tables[0] throw.
                DataSet inputExcelDataSet = ReadExcelData(EntityMetadata.FilePath, true);
                InputDataTable = inputExcelDataSet.Tables[0];

                SetUpInputDataTable(InputDataTable);

                // Only column names and types are copied. The returned table has no rows, and the
                // caller fills it through ReadData.
                DataTable inputDataTableTemp = new DataTable();
                foreach (DataColumn dataColumn in InputDataTable.Columns)
                {
                    DataColumn newDataColumn = new DataColumn();
                    newDataColumn.ColumnName = dataColumn.ColumnName;

                    // Three names get a fixed type whatever the sheet held. For example, a Total
                    // column read as text becomes decimal in the result, so its values must
                    // convert to decimal when ReadData copies them, or the assignment throws.
                    // Every other column keeps the type from the sheet.
                    if ("Invoice_Date".Equals(newDataColumn.ColumnName))
                    {
                        newDataColumn.DataType = typeof(DateTime);
                    }
                    else if ("Invoice_Number".Equals(newDataColumn.ColumnName))
                    {
                        newDataColumn.DataType = typeof(string);
                    }
                    else if ("Total".Equals(newDataColumn.ColumnName))
                    {
                        newDataColumn.DataType = typeof(decimal);
                    }
                    else
                    {
                        newDataColumn.DataType = dataColumn.DataType;
                    }

                    inputDataTableTemp.Columns.Add(newDataColumn);
                }

                // Each bookkeeping column is added only when the sheet lacks a column of that
                // name. A sheet column with the same name keeps the sheet's type and gets no
                // default.
                if (!inputDataTableTemp.Columns.Contains("RowId"))
                {
                    DataColumn rowIdColumn = new DataColumn();
                    rowIdColumn.DataType = typeof(int);
                    rowIdColumn.ColumnName = "RowId";

                    inputDataTableTemp.Columns.Add(rowIdColumn);
                }

                if (!inputDataTableTemp.Columns.Contains("CompanyName"))
                {
                    DataColumn companyIdColumn = new DataColumn();
                    companyIdColumn.DataType = typeof(string);
                    companyIdColumn.ColumnName = "CompanyName";

                    inputDataTableTemp.Columns.Add(companyIdColumn);
                }

                if (!inputDataTableTemp.Columns.Contains("TransactionType"))
                {
                    DataColumn transactionTypeColumn = new DataColumn();
                    transactionTypeColumn.DataType = typeof(string);
                    transactionTypeColumn.ColumnName = "TransactionType";
                    transactionTypeColumn.DefaultValue = string.Empty;

                    inputDataTableTemp.Columns.Add(transactionTypeColumn);
                }

                if (!inputDataTableTemp.Columns.Contains("SupplierDetail"))
                {
                    DataColumn customerTypeColumn = new DataColumn();
                    customerTypeColumn.DataType = typeof(object);
                    customerTypeColumn.ColumnName = "SupplierDetail";
                    // SupplierDetail accepts any object and starts as null.
                    customerTypeColumn.DefaultValue = null;

                    inputDataTableTemp.Columns.Add(customerTypeColumn);
                }

                if (!inputDataTableTemp.Columns.Contains("Status"))
                {
                    DataColumn statusTypeColumn = new DataColumn();
                    statusTypeColumn.DataType = typeof(string);
                    statusTypeColumn.ColumnName = "Status";
                    // New rows start with Status "NotStarted" and an empty StatusComments unless
                    // something later sets them.
                    statusTypeColumn.DefaultValue = "NotStarted";

                    inputDataTableTemp.Columns.Add(statusTypeColumn);
                }

                if (!inputDataTableTemp.Columns.Contains("StatusComments"))
                {
                    DataColumn commentsTypeColumn = new DataColumn();
                    commentsTypeColumn.DataType = typeof(string);
                    commentsTypeColumn.ColumnName = "StatusComments";
                    commentsTypeColumn.DefaultValue = string.Empty;

                    inputDataTableTemp.Columns.Add(commentsTypeColumn);
                }

                // RowId is moved to ordinal 0, whether it came from the sheet or was appended
                // above, so it is the first column of the returned table.
                if (inputDataTableTemp.Columns.Contains("RowId"))
                {
                    inputDataTableTemp.Columns["RowId"].SetOrdinal(0);
                }

                return inputDataTableTemp;
            }
            catch (BlankColumnNameException blankColExp)
            {
                string message =
                    "Blank column exist in input data table. Exception: " +
                    ExceptionUtility.GetExceptionDetail(blankColExp);
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException dupColExp)
            {
                string message =
                    "Duplicate column exist in input data table. Exception: " +
                    ExceptionUtility.GetExceptionDetail(dupColExp);
                _logger.Error(message);
                throw;
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while creating table schema for the Purchase. Exception: " +
                    ExceptionUtility.GetExceptionDetail(exp)
                    );
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // An empty table is rejected because its first row is needed as the header.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // The cells of row 0 become the column names. For example, a column whose first
                // cell holds "Tally_Parent_Name" is renamed to that, and the row is then removed
                // so it is not copied as data. Renaming a column to a name another column already
                // has throws.
                DataRow dataRow = InputDataTable.Rows[0];

                foreach (DataColumn column in InputDataTable.Columns)
                {
                    column.ColumnName = dataRow[column].ToString();
                }

                InputDataTable.Rows.RemoveAt(0);

                // Rows are numbered from 1 in sheet order, since the pre-increment gives the first
                // row the value 1.
                int rowId = 0;
                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    DataRow importPurchaseRow = resultDataTable.NewRow();
                    importPurchaseRow["RowId"] = ++rowId;
                    importPurchaseRow["CompanyName"] = EntityMetadata.CompanyName;

                    // Values are matched by name, so every renamed input column must exist in
                    // resultDataTable, or the assignment throws.
                    foreach (DataColumn column in InputDataTable.Columns)
                    {
                        importPurchaseRow[column.ColumnName] = inputDataRow[column];
                    }
                    // TransactionType is set after the copy, so it overrides any TransactionType
                    // column from the sheet. CompanyName is set before the copy, so a sheet column
                    // of that name would overwrite it.
                    importPurchaseRow["TransactionType"] = EntityMetadata.TransactionType;
                    resultDataTable.Rows.Add(importPurchaseRow);
                }
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while reading purchase excel file. Exception : " +
                    ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                List<string> tallyParentNameLedgers = new List<string>();
                List<string> zohoParentNameLedgers = new List<string>();
                List<string> partyLedgers = new List<string>();

                // Needs columns named Tally_Parent_Name, Zoho_Parent_Name and Name in
                // InputDataTable, which come from the header row once ReadData has run; a missing
                // one throws. One entry is added per row, keeping duplicates and turning DBNull
                // into an empty string.
                foreach (DataRow row in InputDataTable.Rows)
                {
                    tallyParentNameLedgers.Add(row["Tally_Parent_Name"].ToString());
                    zohoParentNameLedgers.Add(row["Zoho_Parent_Name"].ToString());
                    partyLedgers.Add(row["Name"].ToString());
                }

                // The keys reuse the column names and replace any earlier lists stored under them.
                // The InputLedgers property value itself is returned, not a copy.
                InputLedgers["Tally_Parent_Name"] = tallyParentNameLedgers;
                InputLedgers["Zoho_Parent_Name"] = zohoParentNameLedgers;
                InputLedgers["Name"] = partyLedgers;

                return InputLedgers;
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while getting input ledgers. Exception: " +
                    ExceptionUtility.GetExceptionDetail(exp)
                    );
                throw;
            }
        }

        #endregion

    }
}
