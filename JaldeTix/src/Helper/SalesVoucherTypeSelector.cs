/*
 * Feeds a grid drop-down with sales child voucher types, loaded once into a static list shared by
 * all instances and wrapped in new VoucherTypeMaster objects sorted by VoucherType on each call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.WinForms.DataGrid;
using JaldeTix.Helper.Entity;
using System.Linq;
using BusinessLayer;

namespace JaldeTix.Helper
{
    public class SalesVoucherTypeSelector : IDataSourceSelector
    {
        public static List<string> SalesChildVoucherTypes = null;
        /// <summary>
        /// Unlike the ledger selector, record isn't checked, so a list is returned even for a null
        /// row.
        /// </summary>
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (SalesChildVoucherTypes == null || !SalesChildVoucherTypes.Any())
            {
                IVoucherTypeBL voucherTypeBl = new BusinessLayer.VoucherTypeBL();
                SalesChildVoucherTypes = voucherTypeBl.GetAllSalesChildVouchers();
            }

            var salesChildVoucherTypeList = new ObservableCollection<VoucherTypeMaster>();

            foreach (var voucherType in SalesChildVoucherTypes)
            {
                salesChildVoucherTypeList.Add(new VoucherTypeMaster(voucherType));
            }

            return salesChildVoucherTypeList.OrderBy(v => v.VoucherType);
        }
    }
}
