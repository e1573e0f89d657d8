/*
 * Loads the company's saved Flipkart B2C sales return mapping, stores edits back to it, and hands
 * the mapped rows to a credit note upload screen with item lines. Passing true for sales return
 * puts the credit note number and date at the head of the field list. Tax rates are read the same
 * way as on the other Flipkart screens.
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

namespace JaldeTix.ECommerce.Flipkart.B2C
{
    /// <summary>
    /// Maps the Flipkart B2C sales return report's columns and turns each row into an item line of a credit note.
    /// </summary>
    public class FlipkartB2CSalesReturnFieldMappingWithInventoryForm : FlipkartFieldMappingWithInventoryForm
    {
        public FlipkartB2CSalesReturnFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, FlipkartDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Flipkart B2C Sales Return Field Mapping", true)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Each stored entry becomes a (field, report column) pair. If the helper returns null,
            // null comes back rather than an empty list.
            return UiHelper.GetFlipkartB2CSalesReturnFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.FlipkartColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteFlipkartB2CSalesReturnFieldMappings(CompanyId);
            // Each pair is saved as a FlipkartFieldMapping, stamped with the current Windows user
            // name.
            UiHelper.AddFlipkartB2CSalesReturnFieldMapping(CompanyId, fieldMappings.Select(m => new FlipkartFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new CreditNotesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToCreditNotesWithInventory(lines));
        }
    }
}
