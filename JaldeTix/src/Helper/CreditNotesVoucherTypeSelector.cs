/*
 * Supplies a Syncfusion grid combo-box cell with the credit-note child voucher types, wrapped as
 * VoucherTypeMaster items and sorted by name. The names come from VoucherTypeBL once and are then
 * kept in a static list that every instance shares.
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
    public class CreditNotesVoucherTypeSelector : IDataSourceSelector
    {
        /// <summary>
        /// Shared cache for all instances. A null or empty list triggers a new fetch, so an empty
        /// result is fetched again on every call.
        /// </summary>
        public static List<string> CreditNotesChildVoucherTypes;
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            if (CreditNotesChildVoucherTypes == null || !CreditNotesChildVoucherTypes.Any())
            {
                CreditNotesChildVoucherTypes = new VoucherTypeBL().GetAllCreditNotesChildVouchers();
            }
            var observableCollection = new ObservableCollection<VoucherTypeMaster>();
            foreach (var voucherType in CreditNotesChildVoucherTypes)
            {
                observableCollection.Add(new VoucherTypeMaster(voucherType));
            }
            // OrderBy is deferred, so the sort runs each time the grid enumerates the result.
            return observableCollection.OrderBy(v => v.VoucherType);
        }
    }
}
