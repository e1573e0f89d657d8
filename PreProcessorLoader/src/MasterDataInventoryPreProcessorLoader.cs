/*
 * Loads an inventory master sheet of stock items and turns it into a typed result table.
 * CreateTableSchema reads the workbook into InputDataTable, runs the base class's input setup, and
 * builds a schema with decimal opening columns plus bookkeeping columns. ReadData then takes the
 * first row of InputDataTable as the column names, renames the columns to match, removes that row
 * and copies the rest with a running row number. GetInputLedgers builds lists of unit, item name,
 * stock group, GST applicability and supply type, one entry per row.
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
    public class MasterDataInventoryPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// Logger named after this class. It is used only to record failures before the exception
        /// is rethrown.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MasterDataInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps exactly these 17 names after each call.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() { 
                    "RowId",
                    "Name",
                    "StockGroup",
                    "Unit",
                    "IsGSTApplicable",
                    "SupplyType",
                    "GSTRate(%)",
                    "Alias",
                    "MRP",
                    "HSNCode",
                    "Standard_Costing_Rate",
                    "Costing_Rates_Applicable_From",
                    "Standard_Selling_Rate",
                    "Selling_Rates_Applicable_From",
                    "Opening_Stock",
                    "Opening_Rate",
                    "Opening_Value"
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            try
            {
                // Only the first sheet is used. It is stored in InputDataTable, which ReadData and
                // GetInputLedgers read later, so this method must run first.
                var inputDataSet = ReadExcelData(EntityMetadata.FilePath, true);

                InputDataTable = inputDataSet.Tables[0];

                // This class does not override SetUpInputDataTable, so the base class's setup is
                // what prepares InputDataTable here.
                base.SetUpInputDataTable(InputDataTable);

                var tableSchema = new DataTable();
                foreach (DataColumn columnSchema in InputDataTable.Columns)
                {
                    var dataColumn = new DataColumn();
                    dataColumn.ColumnName = columnSchema.ColumnName;
                    // Only these three exact names become decimal, so Opening_Stock_2 would keep
                    // its read type. Every other column keeps the type it was read with.
                    if ("Opening_Stock".Equals(dataColumn.ColumnName) || "Opening_Rate".Equals(dataColumn.ColumnName) || "Opening_Value".Equals(dataColumn.ColumnName))
                    {
                        dataColumn.DataType = typeof(decimal);
                    }
                    else
                    {
                        dataColumn.DataType = columnSchema.DataType;
                    }

                    tableSchema.Columns.Add(dataColumn);
                }

                // Bookkeeping columns are appended only when missing. Status defaults to
                // NotStarted, TransactionType and StatusComments default to empty text, and RowId
                // is an int.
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

                // RowId is moved to the first position whether it was read or appended.
                if (tableSchema.Columns.Contains("RowId"))
                {
                    tableSchema.Columns["RowId"].SetOrdinal(0);
                }

                return tableSchema;
            }
            catch (BlankColumnNameException ex)
            {
                // The two typed catches change only the logged message; each catch rethrows the
                // original exception.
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
                _logger.Error($"Exception while creating table schema for the Purchase. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // An empty table has no row to take column names from, so the method fails with a
                // request for column names.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                // Each column is renamed to the text in its own cell of row 0. Two cells with the
                // same text make the second rename throw a duplicate name error.
                DataRow columnNamesDataRow = InputDataTable.Rows[0];
                foreach (DataColumn inputDataColumn in InputDataTable.Columns)
                {
                    inputDataColumn.ColumnName = columnNamesDataRow[inputDataColumn].ToString();
                }
                // The name row is removed for good, so a second call to ReadData would use the
                // next data row as names.
                InputDataTable.Rows.RemoveAt(0);

                var counter = 0;
                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    var newRow = resultDataTable.NewRow();
                    // RowId counts from 1 over the remaining rows. Values are copied by their new
                    // names, so resultDataTable needs a column for each one. TransactionType is
                    // written after the copy, so it overrides any sheet value.
                    newRow["RowId"] = ++counter;
                    newRow["CompanyName"] = EntityMetadata.CompanyName;
                    foreach (DataColumn inputDataColumn in InputDataTable.Columns)
                    {
                        newRow[inputDataColumn.ColumnName] = inputDataRow[inputDataColumn];
                    }
                    newRow["TransactionType"] = EntityMetadata.TransactionType;
                    resultDataTable.Rows.Add(newRow);
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reading purchase excel file. Exception : {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                // These five lists run in parallel, one entry per row in row order. Blank and
                // duplicate values are kept, so index i in every list refers to the same row.
                List<string> unitItemList = new List<string>();
                List<string> stockItemList = new List<string>();
                List<string> stockGroupList = new List<string>();
                List<string> isGSTApplicableList = new List<string>();
                List<string> supplyTypeList = new List<string>();

                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    unitItemList.Add(inputDataRow["Unit"].ToString());
                    stockItemList.Add(inputDataRow["Name"].ToString());
                    stockGroupList.Add(inputDataRow["StockGroup"].ToString());
                    isGSTApplicableList.Add(inputDataRow["IsGstApplicable"].ToString());
                    supplyTypeList.Add(inputDataRow["SupplyType"].ToString());
                }
                // Each key replaces any earlier entry in the shared dictionary. Item names from
                // the Name column are stored under StockName, and the same dictionary is returned.
                InputLedgers["Unit"] = unitItemList;
                InputLedgers["StockName"] = stockItemList;
                InputLedgers["StockGroup"] = stockGroupList;
                InputLedgers["IsGstApplicable"] = isGSTApplicableList;
                InputLedgers["SupplyType"] = supplyTypeList;
                return InputLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
