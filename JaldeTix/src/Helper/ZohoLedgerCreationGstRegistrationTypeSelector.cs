/*
 * Gives a grid combo-box cell a fixed list of nine GST registration types, sorted alphabetically
 * and returned as a List.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class ZohoLedgerCreationGstRegistrationTypeSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record returns null, so no list is built.
            if (record == null) return null;
            // Declaration order does not matter, because the sort below reorders the items.
            var observableCollection = new ObservableCollection<GstRegistrationTypeMaster>()
            {
                new GstRegistrationTypeMaster("Registered Business - Regular"),
                new GstRegistrationTypeMaster("Registered Business - Composition"),
                new GstRegistrationTypeMaster("Unregistered Businesss"),
                new GstRegistrationTypeMaster("Overseas"),
                new GstRegistrationTypeMaster("Special Econimic Zone"),
                new GstRegistrationTypeMaster("Deemed Export"),
                new GstRegistrationTypeMaster("Tax Deductor"),
                new GstRegistrationTypeMaster("SEZ Developer"),
                new GstRegistrationTypeMaster("Consumer")
            };
            // Sorting makes Consumer first and Deemed Export second. ToList then fixes the sorted
            // order so that later enumeration does no further sorting.
            return observableCollection.OrderBy(g => g.GstRegistrationType).ToList();
        }
    }
}
