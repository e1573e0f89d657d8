/*
 * Fills a grid combo-box cell with sales ledger names. The ledgers come from LedgerBL once and are
 * cached in a static list that all instances share, and the names are returned sorted.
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
    public class SalesLedgerSelector : IDataSourceSelector
    {
        /// <summary>
        /// Shared cache that is treated as unloaded when null or empty, so an empty result triggers
        /// another query next call.
        /// </summary>
        public static List<Ledger> SalesLedgers;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // Load into static variable if not already loaded
            if (SalesLedgers == null || !SalesLedgers.Any())
            {
                SalesLedgers = new LedgerBL().GetSalesLedgerNames();
            }
            var observableCollection = new ObservableCollection<SalesLedgerMaster>();
            foreach (var ledger in SalesLedgers)
            {
                observableCollection.Add(new SalesLedgerMaster(ledger.Name));
            }
            // Deferred sort that runs again on each enumeration.
            return observableCollection.OrderBy(s=>s.Name);
        }
    }
}
