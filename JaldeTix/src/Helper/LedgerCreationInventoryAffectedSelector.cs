/*
 * Supplies a Yes/No inventory-affected choice to a grid combo-box cell, Yes first.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class LedgerCreationInventoryAffectedSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record returns null rather than the two choices.
            if (record == null) return null;
            return new ObservableCollection<InventoryAffectedMaster>()
            {
                new InventoryAffectedMaster("Yes"),
                new InventoryAffectedMaster("No")
            };
        }
    }
}
