/*
 * Builds the tax-rate drop-down from GstRateUtility's rate map, leaving out the entry under key 0.
 * Each remaining value becomes a TaxRateMaster, and the list is sorted by Name.
 */
using JaldeTix.Helper.Entity;
using JaldeTix.Utility;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class TaxRateSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            var observableCollection = new ObservableCollection<TaxRateMaster>();
            var result = new GstRateUtility().GetTaxRatesMap();
            // Removing key 0 is the only difference from TaxWithZeroRateSelector. If the map has
            // no key 0, Remove just returns false.
            result.Remove(0);
            foreach (var rate in result.Values)
            {
                observableCollection.Add(new TaxRateMaster(rate));
            }
            // Names sort as text, and the sort is deferred until the grid enumerates the result.
            return observableCollection.OrderBy(s => s.Name);
        }
    }
}
