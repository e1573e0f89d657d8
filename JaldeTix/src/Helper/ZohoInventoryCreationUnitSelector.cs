/*
 * Builds a grid combo-box unit list from the base units of the stock items that ZohoInventoryBl
 * returns for the configuration given to the constructor. A unit is skipped when Contains already
 * finds it.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.ObjectModel;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix.Helper
{
    public class ZohoInventoryCreationUnitSelector : IDataSourceSelector
    {
        /// <summary>
        /// Passed unchanged to ZohoInventoryBl on every call, so a selector is tied to the
        /// configuration it was created with.
        /// </summary>
        IZohoConfiguration ZohoConfiguration;
        public ZohoInventoryCreationUnitSelector(IZohoConfiguration zohoConfiguration)
        {
            ZohoConfiguration = zohoConfiguration;
        }
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (record == null) return null;
            var observableCollection = new ObservableCollection<UnitMaster>();
            // Inventories are fetched again on each call with no caching, and units keep the order
            // in which they are first seen.
            foreach (StockItem stockItem in new ZohoInventoryBl().GetZohoInventories(ZohoConfiguration))
            {
                var unitMaster = new UnitMaster(stockItem.BaseUnits);
                // Whether the same unit name from two items counts as a duplicate depends on
                // UnitMaster equality.
                if (!observableCollection.Contains(unitMaster))
                {
                    observableCollection.Add(unitMaster);
                }
            }
            return observableCollection;
        }
    }
}
