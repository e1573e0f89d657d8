/*
 * Reads and stores the company's Flipkart B2B column mapping through UiHelper, and builds the
 * with-inventory sales upload screen from the mapped lines. Loading pairs each stored PririRa
 * column name with its Flipkart column. Saving replaces the company's whole mapping.
 */
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart.B2B
{
    /// <summary>
    /// Maps the Flipkart B2B sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class FlipkartB2BFieldMappingWithInventoryForm : FlipkartFieldMappingWithInventoryForm
    {
        public FlipkartB2BFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, FlipkartDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Flipkart B2B Sales Field Mapping", false)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // A null result from the helper stays null rather than becoming an empty list. Each
            // stored pair becomes a tuple whose Field is the PririRa column name and whose Columns
            // is the Flipkart column name.
            return UiHelper.GetFlipkartB2BFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.FlipkartColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteFlipkartB2BFieldMappings(CompanyId);
            // Each tuple becomes a FlipkartFieldMapping, stored under CompanyId with the current
            // Windows user name.
            UiHelper.AddFlipkartB2BFieldMapping(CompanyId, fieldMappings.Select(m => new FlipkartFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            // Mapped lines become item lines of sales vouchers. The ledger-only subclass swaps
            // this for ToSales and SalesForm but keeps this stored mapping.
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
