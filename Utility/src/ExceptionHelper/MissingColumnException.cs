/*
 * Thrown when an expected column is absent from the input sheet; ColumnName holds the missing
 * name.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class MissingColumnException : Exception
    {
        public string ColumnName { get; }

        public MissingColumnException(string columnName) :
            base("Input sheet has missing column: " + columnName)
        {
            ColumnName = columnName;
        }
    }
}
