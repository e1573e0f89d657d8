/*
 * Provides the purchase child voucher types to a grid combo-box cell. They are fetched once
 * through VoucherTypeBL into a static list shared by all instances, then sorted by name.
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
    public class PurchaseVoucherTypeSelector : IDataSourceSelector
    {
        /// <summary>
        /// Refilled whenever it is null or empty, so an empty fetch result is not remembered
        /// between calls.
        /// </summary>
        public static List<string> PurchaseChildVoucherTypes;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (PurchaseChildVoucherTypes == null || !PurchaseChildVoucherTypes.Any())
            {
                PurchaseChildVoucherTypes = new VoucherTypeBL().GetAllPurchaseChildVouchers();
            }
            var observableCollection = new ObservableCollection<VoucherTypeMaster>();
            foreach (var voucherType in PurchaseChildVoucherTypes)
            {
                observableCollection.Add(new VoucherTypeMaster(voucherType));
            }
            // OrderBy is lazy, so the sort repeats each time the grid enumerates the result.
            return observableCollection.OrderBy(v => v.VoucherType);
        }
    }
}
