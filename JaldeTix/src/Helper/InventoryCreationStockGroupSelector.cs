/*
 * Fills a grid combo-box cell with stock groups from InventoryBL, wrapping each one as a
 * StockGroupMaster.
 */
using BusinessLayer;
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;

namespace JaldeTix.Helper
{
    public class InventoryCreationStockGroupSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (record == null) return null;
            var observableCollection = new ObservableCollection<StockGroupMaster>();
            // The query runs on every call with no caching, and the groups keep the order in which
            // the query returns them.
            foreach(var stockGroup in new InventoryBL().GetAllStockGroups())
            {
                observableCollection.Add(new StockGroupMaster(stockGroup));
            }
            return observableCollection;
        }
    }
}
