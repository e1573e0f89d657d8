/*
 * Thrown when an input sheet column has no name; it carries that column's index for the caller.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class BlankColumnNameException : Exception
    {
        public int ColumnIndex { get; }

        public BlankColumnNameException(int columnIndex) :
            base($"Input sheet has blank column. Column Index: {columnIndex}")
        {
            ColumnIndex = columnIndex;
        }
    }
}
