/*
 * Defines the shared workflow and helpers for loaders that turn an Excel workbook into a typed
 * DataTable and report the ledger names found in it. The constructor fills MandatoryColumnNames
 * through the subclass's SetMandatoryColumns. A subclass builds an empty result table in
 * CreateTableSchema and fills it in ReadData. GetInputLedgers then reads InputDataTable, which one
 * of those two steps must already have set. ValidateInput checks a table against
 * MandatoryColumnNames by position, SetUpInputDataTable names raw columns from the sheet's first
 * row, and each method here logs a failure and rethrows it unchanged.
 */
using BusinessEntity.Interface;
using ExcelDataUtility;
using log4net;
using PreProcessorLoader.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility;
using Utility.ExceptionHelper;

namespace PreProcessorLoader
{
    public abstract class BasePreProcessorLoader : IPreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public BasePreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
        {
            this.EntityMetadata = entityMetadata;
            this.MandatoryColumnNames = new List<string>();
            this.InputLedgers = inputLedgers;
            // This virtual call runs the override before the subclass constructor body. The
            // override can therefore rely only on field initializers and the values assigned
            // above, not on state the subclass sets later.
            SetMandatoryColumns();
        }

        public IEntityMetadata EntityMetadata { get; set; }
        public DataTable InputDataTable { get; set; }

        public List<string> MandatoryColumnNames { get; }

        /// <summary>
        /// Holds the same dictionary instance the caller passed in, so keys written by
        /// GetInputLedgers overrides are visible to that caller.
        /// </summary>
        protected Dictionary<string, List<string>> InputLedgers { get; }

        public abstract void SetMandatoryColumns();

        public virtual bool ValidateInput(DataTable resultDataTable, out string errorMessage)
        {
            try
            {
                // A null table is reported through errorMessage rather than as an exception. Extra
                // trailing columns beyond the mandatory count are allowed.
                if (resultDataTable == null || resultDataTable.Columns.Count < MandatoryColumnNames.Count)
                {
                    errorMessage = "Input file has not sufficient columns.";
                    return false;
                }
                // Names are compared position by position with case-sensitive ordinal equality.
                // Example: mandatory RowId, CompanyName against columns RowId, Company fails at
                // index 1 and names CompanyName.
                for (int i = 0; i < MandatoryColumnNames.Count; i++)
                {
                    if (!MandatoryColumnNames[i].Equals(resultDataTable.Columns[i].ColumnName))
                    {
                        errorMessage = "Input file does not contains column name: " + MandatoryColumnNames[i];
                        return false;
                    }
                }

                errorMessage = string.Empty;
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validating table schema. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public DataSet ReadExcelData(string filePath, bool useHeaderRow)
        {
            try
            {
                ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                return excelDataHelper.ReadExcelData(filePath, useHeaderRow);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while reading excel. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                throw;
            }
        }

        public abstract DataTable CreateTableSchema();

        public abstract void ReadData(DataTable resultDataTable, string filePath);

        public abstract Dictionary<string, List<string>> GetInputLedgers();

        protected virtual void SetUpInputDataTable(DataTable rawDataTable)
        {
            try
            {
                // The first row holds the header text. Columns are renamed in place but that row
                // stays in the table, so callers must remove it themselves.
                if (rawDataTable.Rows.Count == 0)
                {
                    throw new Exception("Kindly provide column name in exel sheet.");
                }

                DataRow worksheetHeader = rawDataTable.Rows[0];
                var columnNames = new List<string>();

                foreach (DataColumn dataColumn in rawDataTable.Columns)
                {
                    if (worksheetHeader[dataColumn] == null || string.IsNullOrWhiteSpace(worksheetHeader[dataColumn].ToString()))
                    {
                        // The position is 1-based, so a blank third header reports 3. A DBNull
                        // cell has an empty ToString and is caught by the whitespace test.
                        throw new BlankColumnNameException(dataColumn.Ordinal + 1);
                    }
                    // List.Contains compares case-sensitively, so Amount and amount both pass this
                    // check.
                    if (columnNames.Contains(worksheetHeader[dataColumn].ToString()))
                    {
                        throw new DuplicateColumnException(worksheetHeader[dataColumn].ToString());
                    }
                    columnNames.Add(worksheetHeader[dataColumn].ToString());
                    dataColumn.ColumnName = worksheetHeader[dataColumn].ToString();
                }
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
                string errorMessage = "Exception while setting up input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                throw;
            }
        }
    }
}
