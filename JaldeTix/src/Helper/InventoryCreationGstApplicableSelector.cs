/*
 * Gives a grid combo-box cell a fixed three-item GST-applicability list, built fresh on each call
 * and kept in declared order.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class InventoryCreationGstApplicableSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record returns null instead of the list, so a cell with no row gets no items.
            if (record == null) return null;
            return new ObservableCollection<GstApplicableMaster>()
            {
                new GstApplicableMaster("\u0004 Undefined"),
                new GstApplicableMaster("\u0004 Applicable"),
                new GstApplicableMaster("\u0004 Not Applicable")
            };
        }
    }
}
