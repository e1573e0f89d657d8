/*
 * Fills a grid combo-box cell with customer names, taken from the sales ledgers that LedgerBL
 * returns for party names. The ledgers are cached in a static list shared by all instances, and
 * the names are sorted alphabetically.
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
    public class CustomerNameSelector : IDataSourceSelector
    {
        /// <summary>
        /// A null or empty list means not loaded, so an empty query result is queried again on each
        /// call.
        /// </summary>
        public static List<Ledger> PartyNameLedgers;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // Load into static variable if not already loaded
            if(PartyNameLedgers == null || !PartyNameLedgers.Any())
            {
                PartyNameLedgers = new LedgerBL().GetSalesLedgerForPartyName();
            }
            var observableCollection = new ObservableCollection<CustomerNameMaster>();
            foreach(var ledger in PartyNameLedgers)
            {
                // Only the ledger Name reaches the combo item.
                observableCollection.Add(new CustomerNameMaster(ledger.Name));
            }
            return observableCollection.OrderBy(v => v.CustomerName);
        }
    }
}
