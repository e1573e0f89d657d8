/*
 * Holds a start and end DateTime; nothing here checks their order.
 */
using System;

namespace BusinessEntity.QuickBooks
{
    public class FilterCriteria
    {
        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }
    }
}
