using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility.ExceptionHelper;
namespace PreProcessorLoader
{
    /// <summary>
    /// Loads Zoho master data, in which each row has a ledger name, its Zoho parent, and credit and
    /// debit amounts.
    /// </summary>
    public class ZohoMasterDataPreProcessorLoader : BasePreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ZohoMasterDataPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }

        public override void SetMandatoryColumns()
        {

            try
            {
                // Cleared first, so calling this again leaves no duplicate names.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>
                {
                    "RowId",
                    "Name",
                    "Zoho_Parent",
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

        public override DataTable CreateTableSchema()
        {
            try
            {


                // Fills InputDataTable, so this must run before ReadData and GetInputLedgers,
                // which both use it.
                DataSet ds = ReadExcelData(EntityMetadata.FilePath, true);

                InputDataTable = ds.Tables[0];

                SetUpInputDataTable(InputDataTable);

                DataTable resultDataTable = new DataTable();

                foreach (DataColumn column in InputDataTable.Columns)
                {
                    DataColumn myDataColumn = new DataColumn();
                    myDataColumn.ColumnName = column.ColumnName;

                    // Only these three column names get a fixed type. All others keep the type the
                    // reader gave them.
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

                // Bookkeeping columns are added only when the sheet has no column of that name, so
                // a sheet column of the same name keeps its own type.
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
                    // New rows start as NotStarted unless a value is set.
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

                if (resultDataTable.Columns.Contains("RowId"))
                {
                    // RowId is moved to position zero even when the sheet supplied it.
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
                // The header names are in row zero, so a sheet with no rows has no column names to
                // apply.
                if (InputDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }
                // Get first row from InputDataTable
                DataRow firstRow = InputDataTable.Rows[0];

                // Update column names based on first row values
                foreach (DataColumn col in InputDataTable.Columns)
                {
                    // Renames each column to its header cell. Duplicate or empty header text makes
                    // this throw before the header row is removed.
                    col.ColumnName = firstRow[col].ToString();
                }

                // Remove first row
                InputDataTable.Rows.RemoveAt(0);


                int uniqueRowId = 0;

                foreach (DataRow invoiceDetail in InputDataTable.Rows)
                {
                    DataRow resultRow = resultDataTable.NewRow();
                    // Numbering starts at 1 in sheet order. Two data rows get RowId 1 and 2.
                    resultRow["RowId"] = ++uniqueRowId;
                    resultRow["CompanyName"] = EntityMetadata.CompanyName;

                    foreach (DataColumn invoiceDetailColumn in InputDataTable.Columns)
                    {
                        // Values are matched by column name, so a header name with no matching
                        // result column makes this throw.
                        resultRow[invoiceDetailColumn.ColumnName] = invoiceDetail[invoiceDetailColumn];
                    }

                    // Set after the copy, so it replaces any TransactionType value that came from
                    // the sheet.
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
        /// Expects the Name and Zoho_Parent columns that ReadData gave by renaming from the header
        /// row.
        /// </summary>
        public override Dictionary<string, List<string>> GetInputLedgers()
        {

            try
            {
                List<string> zohoLedgers = new List<string>();
                List<string> ledgers = new List<string>();
                foreach (DataRow dr in InputDataTable.Rows)
                {
                    // Row-aligned lists: index i in both refers to the same row. Blanks and
                    // duplicates are kept.
                    zohoLedgers.Add(dr["Zoho_Parent"].ToString());
                    ledgers.Add(dr["Name"].ToString());

                }

                // These keys replace any earlier entries in the shared dictionary.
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
