/*
 * Reports a failure while loading template data, recording the row index and column name both in
 * the message and in settable properties for the handler.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class TemplateDataLoadException : Exception
    {
        public int RowIndex { get; set; }
        public string ColumnName { get; set; }

        public TemplateDataLoadException(int rowIndex, string columnName) :
            base($"Template data load exception. RowIndex: {rowIndex}, ColumnName: {columnName}")
        {
            RowIndex = rowIndex;
            ColumnName = columnName;
        }
    }
}
