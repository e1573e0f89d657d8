/*
 * Holds one shared read-only start date as a static field.
 */
using System;

namespace Utility
{
    public class DateTimeConstant
    {
        public static readonly DateTime PririRaSpreadSheetBeginDate = new DateTime(2001, 1, 1);
    }
}
