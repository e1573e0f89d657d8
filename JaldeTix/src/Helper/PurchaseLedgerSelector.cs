/*
 * Fills a grid combo-box cell with purchase ledger names, loaded through LedgerBL into a static
 * list shared by all instances and returned sorted by name.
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
    public class PurchaseLedgerSelector : IDataSourceSelector
    {
        /// <summary>
        /// Shared cache. A null or empty list forces a reload, so an empty result is queried again
        /// on each call.
        /// </summary>
        public static List<Ledger> PurchaseLedgers;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // Load into static variable if not already loaded
            if (PurchaseLedgers == null || !PurchaseLedgers.Any())
            {
                PurchaseLedgers = new LedgerBL().GetPurchaseLedgerNames();
            }
            var observableCollection = new ObservableCollection<PurchaseLedgerMaster>();
            foreach (var ledger in PurchaseLedgers)
            {
                // Only the ledger Name is kept in the combo item.
                observableCollection.Add(new PurchaseLedgerMaster(ledger.Name));
            }
            // Deferred sort, which runs again on each enumeration.
            return observableCollection.OrderBy(s => s.Name);
        }
    }
}
