/*
 * Event data holding the caller's list of unit names by reference; the list itself stays mutable.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class NewUnitEventArgs : EventArgs
    {
        public List<string> Units { get; }

        public NewUnitEventArgs(List<string> units)
        {
            Units = units;
        }
    }
}
