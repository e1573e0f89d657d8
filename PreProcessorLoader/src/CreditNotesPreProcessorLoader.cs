/*
 * Loads credit-note rows from the workbook named in EntityMetadata.FilePath into a table shaped by
 * the sheet's own headers plus several bookkeeping columns. CreateTableSchema reads the file and
 * names its columns from the first row. It keeps that raw table as InputDataTable and returns an
 * empty result table cloned from it. ReadData must run next: it drops the header row from
 * InputDataTable and copies each remaining row into the result table by column name.
 * GetInputLedgers then collects the customer names from InputDataTable.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility;
using Utility.ExceptionHelper;

namespace PreProcessorLoader
{
    public class CreditNotesPreProcessorLoader : BasePreProcessorLoader
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CreditNotesPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                MandatoryColumnNames.Clear();
                // ValidateInput checks these names by position, so the sheet must carry them in
                // this order directly after RowId, which CreateTableSchema always moves to the
                // front.
                MandatoryColumnNames.AddRange(new List<string>()
                {
                    "RowId","Voucher_Type","CN_Date","CN_Number","Invoice_Date","Invoice_Number","Nature_of_Return","Customer_Name","Customer_GSTIN","Place_of_Supply",
                    "Buyer_Name","Buyer_Address1","Buyer_Address2","Buyer_Address3","Narration"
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
                // The path comes from EntityMetadata rather than an argument, and only the first
                // table of the returned set is used.
                DataSet dataSet = ReadExcelData(EntityMetadata.FilePath, true);
                this.InputDataTable = dataSet.Tables[0];
                // Renames the columns from row 0 but leaves that header row in place, and ReadData
                // removes it later.
                SetUpInputDataTable(InputDataTable);

                DataTable dataTable = new DataTable();
                foreach (DataColumn dataColumn in this.InputDataTable.Columns)
                {
                    DataColumn clonedColumn = new DataColumn();
                    clonedColumn.ColumnName = dataColumn.ColumnName;
                    // Only these three names get a forced type, and other columns keep whatever
                    // type the reader produced. Because Invoice_Date becomes DateTime, ReadData's
                    // copy must convert each cell, and text that cannot convert throws and aborts
                    // the whole read.
                    if ("Invoice_Date".Equals(clonedColumn.ColumnName))
                    {
                        clonedColumn.DataType = typeof(DateTime);
                    }
                    else if ("Invoice_Number".Equals(clonedColumn.ColumnName))
                    {
                        clonedColumn.DataType = typeof(string);
                    }
                    else if ("Total".Equals(clonedColumn.ColumnName))
                    {
                        clonedColumn.DataType = typeof(decimal);
                    }
                    else
                    {
                        clonedColumn.DataType = dataColumn.DataType;
                    }
                    dataTable.Columns.Add(clonedColumn);
                }

                // Bookkeeping columns are appended only when the sheet lacks them, so a sheet
                // column of the same name keeps its source type and no default.
                if (!dataTable.Columns.Contains("RowId"))
                {
                    var rowIdColumn = new DataColumn();
                    rowIdColumn.DataType = typeof(int);
                    rowIdColumn.ColumnName = "RowId";

                    dataTable.Columns.Add(rowIdColumn);
                }

                if (!dataTable.Columns.Contains("CompanyName"))
                {
                    var companyNameColumn = new DataColumn();
                    companyNameColumn.DataType = typeof(string);
                    companyNameColumn.ColumnName = "CompanyName";

                    dataTable.Columns.Add(companyNameColumn);
                }

                if (!dataTable.Columns.Contains("TransactionType"))
                {
                    var transactionTypeColumn = new DataColumn();
                    transactionTypeColumn.DataType = typeof(string);
                    transactionTypeColumn.ColumnName = "TransactionType";
                    transactionTypeColumn.DefaultValue = string.Empty;

                    dataTable.Columns.Add(transactionTypeColumn);
                }

                if (!dataTable.Columns.Contains("SupplierDetail"))
                {
                    var supplierDetailColumn = new DataColumn();
                    supplierDetailColumn.DataType = typeof(object);
                    supplierDetailColumn.ColumnName = "SupplierDetail";
                    supplierDetailColumn.DefaultValue = null;

                    dataTable.Columns.Add(supplierDetailColumn);
                }

                if (!dataTable.Columns.Contains("Status"))
                {
                    var statusColumn = new DataColumn();
                    statusColumn.DataType = typeof(string);
                    statusColumn.ColumnName = "Status";
                    // ReadData never sets Status, so each copied row receives NotStarted from this
                    // default. A sheet that has its own Status column skips this branch, and its
                    // values are copied instead.
                    statusColumn.DefaultValue = "NotStarted";

                    dataTable.Columns.Add(statusColumn);
                }

                if (!dataTable.Columns.Contains("StatusComments"))
                {
                    var statusColumn = new DataColumn();
                    statusColumn.DataType = typeof(string);
                    statusColumn.ColumnName = "StatusComments";
                    statusColumn.DefaultValue = string.Empty;

                    dataTable.Columns.Add(statusColumn);
                }

                //Move Row ID coloumn to first position at time of cloning
                if (dataTable.Columns.Contains("RowId"))
                {
                    // RowId is present in every case by now because it is added above when
                    // missing, so this always moves it to index 0.
                    dataTable.Columns["RowId"].SetOrdinal(0);
                }

                return dataTable;
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                string errorMessage = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnNameException);
                _logger.Error(errorMessage);
                throw;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                string errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating table schema for the Purchase. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override void ReadData(DataTable resultDataTable, string filePath)
        {
            try
            {
                // InputDataTable is set only by CreateTableSchema, so calling ReadData first
                // throws NullReferenceException, which is logged and rethrown.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                DataRow worksheetHeader = InputDataTable.Rows[0];
                foreach (DataColumn dataColumn in InputDataTable.Columns)
                {
                    // Row 0 is still the header row left by SetUpInputDataTable, so this reapplies
                    // the same names before that row is removed.
                    dataColumn.ColumnName = worksheetHeader[dataColumn].ToString();
                }

                // From here InputDataTable holds only data rows, which GetInputLedgers relies on.
                InputDataTable.Rows.RemoveAt(0);

                int index = 0;
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    var dataNewRow = resultDataTable.NewRow();
                    // RowId counts from 1. It and CompanyName are set before the copy loop, so
                    // sheet columns with those names overwrite them, while TransactionType is set
                    // afterwards and the metadata value always wins.
                    dataNewRow["RowId"] = ++index;
                    dataNewRow["CompanyName"] = EntityMetadata.CompanyName;
                    foreach (DataColumn dataColumn in InputDataTable.Columns)
                    {
                        // Each source name exists in the result table because the schema was
                        // cloned from these same columns.
                        dataNewRow[dataColumn.ColumnName] = dataRow[dataColumn];
                    }
                    dataNewRow["TransactionType"] = EntityMetadata.TransactionType;
                    resultDataTable.Rows.Add(dataNewRow);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reading purchase excel file. Exception : " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var salesPartyNameLedgers = new List<string>();
                // Called before ReadData, the header row is still present and its Customer_Name
                // text would be listed as a ledger. Duplicates and empty names are kept.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    salesPartyNameLedgers.Add(dataRow["Customer_Name"].ToString());
                }
                // Overwrites only this key in the shared dictionary and returns the same instance.
                InputLedgers["SalesPartyNameLedgers"] = salesPartyNameLedgers;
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
