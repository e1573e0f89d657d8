/*
 * Supplies a grid combo-box cell with a fixed list of 26 GST nature-of-transaction labels. The
 * labels are returned in declared order, which is already alphabetical, as a plain List.
 */
using JaldeTix.Helper.Entity;
using Syncfusion.WinForms.DataGrid;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeTix.Helper
{
    public class LedgerCreationNatureOfTransactionSelector : IDataSourceSelector
    {
        /// <summary>
        /// Unlike most selectors here, this one has no null-record check, so the full list comes
        /// back even when record is null. Each call builds new item objects, so two calls never
        /// return the same instances.
        /// </summary>
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // This collection is only a staging area. Its items are copied into a new List on
            // return, so the grid never sees it and its change notifications go unused.
            var observableCollection = new ObservableCollection<GstNatureOfTransactionMaster>();
            // The entries are written in sorted order and nothing sorts them later, so a new label
            // must be placed in sequence here to keep the drop-down alphabetical. For example, a
            // label starting with Exports belongs between Deemed Exports Taxable and Interstate
            // Sales Exempt.
            foreach (var record1 in new List<GstNatureOfTransactionMaster>()

            {
                new GstNatureOfTransactionMaster("Branch Transfer Outward"),
                new GstNatureOfTransactionMaster("Deemed Exports Exempt"),
                new GstNatureOfTransactionMaster("Deemed Exports Nil Rated"),
                new GstNatureOfTransactionMaster("Deemed Exports Taxable"),
                new GstNatureOfTransactionMaster("Exports Exempt"),
                new GstNatureOfTransactionMaster("Exports LUT/Bond"),
                new GstNatureOfTransactionMaster("Exports Taxable"),
                new GstNatureOfTransactionMaster("Interstate Sales Exempt"),
                new GstNatureOfTransactionMaster("Interstate Sales Nil Rated"),
                new GstNatureOfTransactionMaster("Interstate Sales Taxable"),
                new GstNatureOfTransactionMaster("Interstate Sales to Embassy/UN Body Exempt"),
                new GstNatureOfTransactionMaster("Interstate Sales to Embassy/UN Nil Rated"),
                new GstNatureOfTransactionMaster("Interstate Sales to Embassy/UN Taxable"),
                new GstNatureOfTransactionMaster("Intrastate Deemed Exports Exempt"),
                new GstNatureOfTransactionMaster("Intrastate Deemed Exports Nil Rated"),
                new GstNatureOfTransactionMaster("Intrastate Deemed Exports Taxable"),
                new GstNatureOfTransactionMaster("Sales Exempt"),
                new GstNatureOfTransactionMaster("Sales Nil Rated"),
                new GstNatureOfTransactionMaster("Sales Taxable"),
                new GstNatureOfTransactionMaster("Sales to Consumer - Exempt"),
                new GstNatureOfTransactionMaster("Sales to Consumer - Nil Rated"),
                new GstNatureOfTransactionMaster("Sales to Consumer - Taxable"),
                new GstNatureOfTransactionMaster("Sales to SEZ - Exempt"),
                new GstNatureOfTransactionMaster("Sales to SEZ - LUT/Bond"),
                new GstNatureOfTransactionMaster("Sales to SEZ - Nil Rated"),
                new GstNatureOfTransactionMaster("Sales to SEZ - Taxable")

            })
            {
                observableCollection.Add(record1);
            }
            // ToList makes the result a finished List, so the grid's enumeration does not repeat
            // any work.
            return observableCollection.ToList();
        }
    }
}
