/*
 * Offers a two-item Within/Outside State choice to a grid combo-box cell.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class StateSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // There is no null-record check, so the list is returned for any record.
            var observableCollection = new ObservableCollection<StateMaster>();
            observableCollection.Add(new StateMaster("Within State"));
            observableCollection.Add(new StateMaster("Outside State"));
            // Sorting puts Outside State first, because O orders before W.
            return observableCollection.OrderBy(s => s.StateName);
        }
    }
}
