/*
 * Lists every value in GstRateUtility's tax-rate map, including the key-0 entry that
 * TaxRateSelector drops, as TaxRateMaster items sorted by Name.
 */
using JaldeTix.Helper.Entity;
using JaldeTix.Utility;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class TaxWithZeroRateSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            var observableCollection = new ObservableCollection<TaxRateMaster>();
            // A new map is fetched on every call, with no caching.
            var result = new GstRateUtility().GetTaxRatesMap();
            foreach (var rate in result.Values)
            {
                observableCollection.Add(new TaxRateMaster(rate));
            }
            // Sorting is textual and deferred until enumeration.
            return observableCollection.OrderBy(s => s.Name);
        }
    }
}
