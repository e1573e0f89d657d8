/*
 * Turns the state names from StringUtility.GetStates into StateMaster items for a grid combo-box
 * cell, in the order the utility returns them.
 */
using BusinessEntity;
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Utility;

namespace JaldeTix.Helper
{
    public class LedgerCreationStateSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // No null-record check here, so the list is built and returned even when record is
            // null.
            var observableCollection = new ObservableCollection<StateMaster>();
            var states = new StringUtility().GetStates();
            foreach(var state in states)
            {
                observableCollection.Add(new StateMaster(state));
            }
            // The result is returned as a List copy of the staging collection.
            return observableCollection.ToList();
        }
    }
}
