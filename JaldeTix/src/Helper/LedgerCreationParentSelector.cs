/*
 * Feeds a grid row's drop-down with parent ledger names: group names are loaded once into a static
 * list shared by all instances, then wrapped and sorted by Name on each call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.WinForms.DataGrid;
using JaldeTix.Helper.Entity;
using System.Linq;
using BusinessLayer;
using BusinessEntity;

namespace JaldeTix.Helper
{
    public class LedgerCreationParentSelector : IDataSourceSelector
    {
        public static List<Ledger> ParentLedgers = null;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (record == null)
                return null;

            // An empty list counts as not loaded, so an empty result triggers a reload on the next
            // call.
            if (ParentLedgers == null || !ParentLedgers.Any())
            {
                ILedgerBL ledgerBl = new LedgerBL();
                ParentLedgers = ledgerBl.GetAllGroupNames();
            }

            var parentLedgerList = new ObservableCollection<ParentLedger>();

            foreach (var parentLedger in ParentLedgers)
            {
                parentLedgerList.Add(new ParentLedger(parentLedger.Name));
            }

            return parentLedgerList.OrderBy(s => s.Name);
        }
    }
}
