/*
 * Thrown when an input sheet repeats a column name; the repeated name is kept in ColumnName.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class DuplicateColumnException : Exception
    {
        public string ColumnName { get; }

        public DuplicateColumnException(string columnName) :
            base("Input sheet has duplicate column: " + columnName)
        {
            ColumnName = columnName;
        }
    }
}
