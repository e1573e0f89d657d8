/*
 * Supplies a grid combo-box cell with a fixed set of 22 account-type names as ParentLedger items
 * sorted by name. The names are built in GetZohoParents, cached in a static list shared by all
 * instances on first use, and rewrapped on every call.
 */
using BusinessEntity;
using JaldeTix.Helper.Entity;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Utility;

namespace JaldeTix.Helper
{
    public class ZohoLedgerCreationParentSelector : Syncfusion.WinForms.DataGrid.IDataSourceSelector
    {
        
        /// <summary>
        /// Logger keyed to this class's type, found through reflection on the current method.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Builds the parent names as Ledger objects with only Name set. A new list is returned
        /// each time, but GetDataSource calls this only while the cache is null or empty.
        /// </summary>
        private List<Ledger> GetZohoParents()
        {
            try
            {
                // The names are kept exactly as written, with underscores and lowercase, and the
                // combo shows them that way.
                return new List<Ledger>()
                {
                    new Ledger(){Name = "other_assets"},
                    new Ledger(){Name = "other_expense"},
                    new Ledger(){Name = "expense"},
                    new Ledger(){Name = "equity"},
                    new Ledger(){Name = "cost_of_goods_sold"},
                    new Ledger(){Name = "other_current_asset"},
                    new Ledger(){Name = "other_current_liability"},
                    new Ledger(){Name = "other_liability"},
                    new Ledger(){Name = "income"},
                    new Ledger(){Name = "stock"},
                    new Ledger(){Name = "cash"},
                    new Ledger(){Name = "accounts_receivable"},
                    new Ledger(){Name = "fixed_asset"},
                    new Ledger(){Name = "accounts_payable"},
                    new Ledger(){Name = "long_term_liability"},
                    new Ledger(){Name = "bank"},
                    new Ledger(){Name = "other_income"},
                    new Ledger(){Name = "overseas_tax_Payable"},
                    new Ledger(){Name = "credit_card"},
                    new Ledger(){Name = "payment_clearing"},
                    new Ledger(){Name = "customer"},
                    new Ledger(){Name = "vendor"}
                };
            }
            catch (Exception ex)
            {
                // Logs the exception details through ExceptionUtility before rethrowing.
                _logger.Error($"Exception while getting zoho parents. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                // The bare throw rethrows the same exception and keeps its original stack trace
                // for the caller.
                throw;
            }
        }


        /// <summary>
        /// Shared cache. Because the list built above is never empty, it is filled on the first
        /// call with a non-null record and reused after that.
        /// </summary>
        public static List<Ledger> ParentLedgers;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null record returns null before the cache is touched, so the cache is not filled
            // on that call.
            if (record == null) return null;
            if (ParentLedgers == null || !ParentLedgers.Any())
            {
                ParentLedgers = GetZohoParents();
            }
            ObservableCollection<ParentLedger> parentLedgers = new ObservableCollection<ParentLedger>();
            foreach (var  parent in ParentLedgers)
            {
                // Only the Name is carried over into each new ParentLedger.
                parentLedgers.Add(new ParentLedger(parent.Name));
            }
            // The sort is deferred, and since the names are text, accounts_payable comes before
            // accounts_receivable.
            return parentLedgers.OrderBy(s => s.Name);
        }
    }
}
