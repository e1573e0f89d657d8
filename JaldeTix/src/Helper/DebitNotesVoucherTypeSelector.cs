/*
 * Supplies a grid combo-box cell with the debit-note child voucher types, fetched once through
 * VoucherTypeBL into a static list shared by every instance. Each name is wrapped as a
 * VoucherTypeMaster and returned sorted.
 */
using BusinessLayer;
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class DebitNotesVoucherTypeSelector : IDataSourceSelector
    {
        /// <summary>
        /// Shared cache. It is refilled whenever it is null or empty, so an empty fetch is repeated
        /// on the next call.
        /// </summary>
        public static List<string> DebitNotesChildVoucherTypes;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (DebitNotesChildVoucherTypes == null || !DebitNotesChildVoucherTypes.Any())
            {
                DebitNotesChildVoucherTypes = new VoucherTypeBL().GetAllDebitNotesChildVouchers();
            }
            var observableCollection = new ObservableCollection<VoucherTypeMaster>();
            foreach (var voucherType in DebitNotesChildVoucherTypes)
            {
                observableCollection.Add(new VoucherTypeMaster(voucherType));
            }
            // The sort is deferred and runs again each time the grid enumerates the result.
            return observableCollection.OrderBy(v => v.VoucherType);
        }
    }
}
