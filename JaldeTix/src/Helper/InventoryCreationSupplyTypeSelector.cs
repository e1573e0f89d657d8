/*
 * Offers a fixed two-item supply-type list, Goods then Services, to a grid combo-box cell.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class InventoryCreationSupplyTypeSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record gets null rather than the two choices.
            if (record == null) return null;
            return new ObservableCollection<SupplyTypeMaster>()
            {
                new SupplyTypeMaster("Goods"),
                new SupplyTypeMaster("Services")
            };
        }
    }
}
