/*
 * Supplies a grid combo-box cell with four fixed GST registration types. They are returned in
 * declared order, which is already alphabetical.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class LedgerCreationGstRegistrationTypeSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record returns null, so no list is built for a cell without a row.
            if (record == null) return null;
            return new ObservableCollection<GstRegistrationTypeMaster>()
            {
                new GstRegistrationTypeMaster("Composition"),
                new GstRegistrationTypeMaster("Consumer"),
                new GstRegistrationTypeMaster("Regular"),
                new GstRegistrationTypeMaster("Unregistered")
            };
        }
    }
}
