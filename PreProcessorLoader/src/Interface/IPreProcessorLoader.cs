/*
 * Defines what a loader offers: building the result table schema, reading a file's rows into it,
 * validating them, reporting ledger names found, and exposing its mandatory column names.
 */
using System.Collections.Generic;
using System.Data;

namespace PreProcessorLoader.Interface
{
    public interface IPreProcessorLoader
    {
        #region Public Methods

        DataTable CreateTableSchema();
        bool ValidateInput(DataTable resultDataTable, out string errorMessage);
        void ReadData(DataTable resultDataTable, string filePath);
        Dictionary<string, List<string>> GetInputLedgers();
        #endregion

        #region Public Properties

        List<string> MandatoryColumnNames { get; }

        #endregion
    }
}
