/*
 * Builds a grid combo-box list of unit names from the base units of every inventory stock item,
 * then appends any extra units given to the constructor. An entry is added only if Contains does
 * not already find it.
 */
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class InventoryCreationUnitSelector : IDataSourceSelector
    {
        /// <summary>
        /// Extra units are appended after the inventory units. The property is settable, so a
        /// change takes effect on the next GetDataSource call.
        /// </summary>
        public List<string> AdditionalUnits { get; set; }
        public InventoryCreationUnitSelector(List<string> additionalUnits)
        {
            AdditionalUnits = additionalUnits;
        }
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (record == null) return null;
            var observableCollection = new ObservableCollection<UnitMaster>();
            // The inventory is queried on every call. For example, three items with base units A,
            // A and B give A then B, provided UnitMaster equality matches on the unit name.
            foreach (StockItem stockItem in new InventoryBL().GetAllInventories())
            {
                var unitMaster = new UnitMaster(stockItem.BaseUnits);
                if (!observableCollection.Contains(unitMaster))
                {
                    observableCollection.Add(unitMaster);
                }
            }
            // A null or empty list skips this step, leaving only the inventory units.
            if (AdditionalUnits != null && AdditionalUnits.Any())
            {
                foreach (var unit in AdditionalUnits)
                {
                    var unitMaster = new UnitMaster(unit);
                    // The same check applies here, so an extra unit that the inventory already
                    // yields is not listed twice.
                    if (!observableCollection.Contains(unitMaster))
                    {
                        observableCollection.Add(unitMaster);
                    }
                }
            }
            return observableCollection;
        }
    }
}
