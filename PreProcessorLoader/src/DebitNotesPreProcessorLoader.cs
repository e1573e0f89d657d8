/*
 * Loads debit-note rows from the workbook named in EntityMetadata.FilePath into a table whose
 * columns are the sheet's headers plus bookkeeping columns. CreateTableSchema reads and names the
 * raw sheet, keeps it as InputDataTable and returns an empty, retyped clone of its columns.
 * ReadData, which depends on that call having run, strips the header row and copies every data row
 * into the result by column name, stamping RowId, CompanyName and TransactionType. GetInputLedgers
 * lists the supplier names from InputDataTable under PurchasePartyNameLedgers.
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
    public class DebitNotesPreProcessorLoader : BasePreProcessorLoader
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DebitNotesPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                MandatoryColumnNames.Clear();
                // Clearing first keeps a repeated call from duplicating names. ValidateInput
                // matches these by position, so the sheet's columns must appear in this order
                // right after RowId.
                MandatoryColumnNames.AddRange(new List<string>()
                {
                    "RowId","Voucher_Type","DN_Date","DN_Number","Invoice_Date","Invoice_Number","Nature_of_Return","Supplier_Name","Supplier_GSTIN","Place_of_Supply",
                    "Seller_Name","Seller_Address1","Seller_Address2","Seller_Address3","Narration"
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
                // Only the first table of the workbook is used, and the path is taken from
                // EntityMetadata.
                DataSet dataSet = ReadExcelData(EntityMetadata.FilePath, true);
                this.InputDataTable = dataSet.Tables[0];
                // Column names now come from the sheet's first row, which stays in the table until
                // ReadData removes it. A blank or duplicate header throws here and is logged again
                // by the handlers below.
                SetUpInputDataTable(InputDataTable);

                DataTable dataTable = new DataTable();
                foreach (DataColumn dataColumn in this.InputDataTable.Columns)
                {
                    DataColumn clonedColumn = new DataColumn();
                    clonedColumn.ColumnName = dataColumn.ColumnName;
                    // Invoice_Date, Invoice_Number and Total are the only columns given fixed
                    // types. Example: an Invoice_Date cell of text that does not convert makes
                    // ReadData's assignment throw, ending the read for every row.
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

                // Each bookkeeping column is added only when the sheet lacks a column of that
                // name, so a sheet-supplied one keeps its own type and carries no default.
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
                    // Rows copied by ReadData never set Status, so they start as NotStarted
                    // through this default.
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
                // If CreateTableSchema has not run, InputDataTable is null and this line throws
                // NullReferenceException, which is logged and rethrown.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                DataRow worksheetHeader = InputDataTable.Rows[0];
                foreach (DataColumn dataColumn in InputDataTable.Columns)
                {
                    // Reapplies the names already set from this same header row, then removes the
                    // row so only data remains.
                    dataColumn.ColumnName = worksheetHeader[dataColumn].ToString();
                }

                InputDataTable.Rows.RemoveAt(0);

                int index = 0;
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    var dataNewRow = resultDataTable.NewRow();
                    // Numbering starts at 1 for the first data row. A sheet column called RowId or
                    // CompanyName overwrites these two values in the copy loop below.
                    dataNewRow["RowId"] = ++index;
                    dataNewRow["CompanyName"] = EntityMetadata.CompanyName;
                    foreach (DataColumn dataColumn in InputDataTable.Columns)
                    {
                        // The target names exist because the result table was cloned from these
                        // columns.
                        dataNewRow[dataColumn.ColumnName] = dataRow[dataColumn];
                    }
                    // Set after the copy, so the metadata value replaces any TransactionType
                    // column in the sheet.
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
                var purchasePartyNameLedgers = new List<string>();
                // Reads InputDataTable, which lost its header row only if ReadData ran first.
                // Every row adds one entry, empty or repeated names included.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    purchasePartyNameLedgers.Add(dataRow["Supplier_Name"].ToString());
                }
                // Writes one key into the shared dictionary and leaves its other keys untouched.
                InputLedgers["PurchasePartyNameLedgers"] = purchasePartyNameLedgers;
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
