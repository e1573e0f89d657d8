/*
 * Event arguments that carry one FilterCriteria to handlers; the constructor stores it as given,
 * even null.
 */
using System;

namespace BusinessEntity.QuickBooks
{
    public class FilterCriteriaEventArgs : EventArgs
    {
        public FilterCriteria FilterCriteria { get; set; }

        public FilterCriteriaEventArgs(FilterCriteria filterCriteria)
        {
            FilterCriteria = filterCriteria;
        }
    }
}
