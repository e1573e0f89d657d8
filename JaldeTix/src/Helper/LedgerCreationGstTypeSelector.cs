/*
 * Provides a fixed four-item GST tax-type list for a grid combo-box cell. It is built anew on each
 * call and left in declared order, not sorted.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class LedgerCreationGstTypeSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record yields null instead of the list.
            if (record == null) return null;
            return new ObservableCollection<GstTypeMaster>()
            {
                new GstTypeMaster("State Tax"),
                new GstTypeMaster("Central Tax"),
                new GstTypeMaster("Integarted Tax"),
                new GstTypeMaster("Cess")
            };
        }
    }
}
