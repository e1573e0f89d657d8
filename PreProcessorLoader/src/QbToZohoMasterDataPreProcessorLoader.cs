/*
 * Loads a ledger master spreadsheet that carries both QB_Parent and Zoho_Parent columns, and
 * gathers ledger names for the Zoho side. CreateTableSchema reads the first sheet into
 * InputDataTable and returns an empty result table with the sheet's columns plus RowId,
 * CompanyName, TransactionType, SupplierDetail, Status and StatusComments. ReadData, which depends
 * on that earlier call, turns the sheet's first row into column names, drops it, and copies the
 * remaining rows into the result. GetInputLedgers then walks the rows still in InputDataTable and
 * records each row's Zoho_Parent and Name.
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
    public class QbToZohoMasterDataPreProcessorLoader : BasePreProcessorLoader
    {
        /// <summary>
        /// A single static logger for the class, so log lines from this loader are attributed to
        /// it.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public QbToZohoMasterDataPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }

        /// <summary>
        /// The list is cleared first, so calling this again does not double the six names.
        /// QB_Parent is required here but is not collected by GetInputLedgers.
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
                    "Zoho_Parent",
                    "QB_Parent",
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
        /// Blank-column and duplicate-column exceptions get dedicated messages. Whatever the type,
        /// each exception is logged and then rethrown as is.
        /// </summary>
        public override DataTable CreateTableSchema()
        {
            try
            {


                DataSet ds = ReadExcelData(EntityMetadata.FilePath, true);

                // The first table of the DataSet is kept for ReadData and GetInputLedgers. With no
                // tables this index throws, and the general catch logs it.
                InputDataTable = ds.Tables[0];

                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();

                foreach (DataColumn column in InputDataTable.Columns)
                {
                    DataColumn myDataColumn = new DataColumn();
                    myDataColumn.ColumnName = column.ColumnName;

                    // Invoice_Date is forced to DateTime, Invoice_Number to string and Total to
                    // decimal. All other columns copy the sheet's type, and incoming cell values
                    // must convert to it.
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

                // A bookkeeping column is created only if the sheet does not already supply one
                // with the same name. In that case the sheet's definition, without any default, is
                // kept.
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
                    // Every row from NewRow starts with Status NotStarted, and with empty
                    // TransactionType and StatusComments.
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

                // RowId is present by now either way, so this always moves it to the first column.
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
                // With no rows there is no header row to take names from, so processing stops with
                // an exception.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }
                // Get first row from InputDataTable
                DataRow firstRow = InputDataTable.Rows[0];

                // Update column names based on first row values
                foreach (DataColumn col in InputDataTable.Columns)
                {
                    // The first row's cell text becomes each column's name. Repeated text in that
                    // row makes the rename throw because column names must be distinct.
                    col.ColumnName = firstRow[col].ToString();
                }

                // Remove first row
                InputDataTable.Rows.RemoveAt(0);


                // Starts at zero and is pre-incremented, so the first data row after the removed
                // header gets RowId 1, the second gets 2.
                int uniqueRowId = 0;

                foreach (DataRow invoiceDetail in InputDataTable.Rows)
                {
                    DataRow resultRow = resultDataTable.NewRow();
                    resultRow["RowId"] = ++uniqueRowId;
                    resultRow["CompanyName"] = EntityMetadata.CompanyName;

                    foreach (DataColumn invoiceDetailColumn in InputDataTable.Columns)
                    {
                        // The lookup is by name, so a header text with no matching result column
                        // throws here. An input column named RowId or CompanyName overwrites the
                        // values just set.
                        resultRow[invoiceDetailColumn.ColumnName] = invoiceDetail[invoiceDetailColumn];
                    }

                    // Assigned last, so the metadata value beats any TransactionType cell copied
                    // above.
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
        /// The two lists run in parallel, one entry per row in InputDataTable order, with
        /// duplicates kept and empty cells read as empty strings.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {

            try
            {
                List<string> zohoLedgers = new List<string>();
                List<string> ledgers = new List<string>();
                foreach (DataRow dr in InputDataTable.Rows)
                {
                    zohoLedgers.Add(dr["Zoho_Parent"].ToString());
                    ledgers.Add(dr["Name"].ToString());

                }

                // Only these two keys are replaced; other keys in InputLedgers stay as they were.
                // If either column is missing, the row lookup throws and is logged and rethrown.
                InputLedgers["Zoho_Parent"] = zohoLedgers;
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
