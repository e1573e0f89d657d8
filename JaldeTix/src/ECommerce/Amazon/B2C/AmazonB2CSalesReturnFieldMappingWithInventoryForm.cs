/*
 * Supplies the Amazon B2C sales return specifics to the shared Amazon field-mapping form: it loads
 * and saves the company's column mapping through the UI helper and hands the mapped lines to a
 * credit-note upload form.
 */
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon.B2C
{
    /// <summary>
    /// Maps the Amazon B2C sales return report's columns and turns each row into an item line of a credit note.
    /// </summary>
    public class AmazonB2CSalesReturnFieldMappingWithInventoryForm : AmazonFieldMappingWithInventoryForm
    {
        public AmazonB2CSalesReturnFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, AmazonDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Amazon B2C Sales Return Field Mapping", true)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // Each stored mapping becomes a (Field, Columns) pair of internal column name and
            // Amazon column name; if the helper returns null, the result is null rather than an
            // empty list.
            return UiHelper.GetAmazonB2CSalesReturnFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.AmazonColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteAmazonB2CSalesReturnFieldMappings(CompanyId);
            // Each pair becomes an AmazonFieldMapping, and the current Windows user name is passed
            // along with the batch.
            UiHelper.AddAmazonB2CSalesReturnFieldMapping(CompanyId, fieldMappings.Select(m => new AmazonFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            // The mapped lines go through ToCreditNotesWithInventory, and the new credit-note form
            // is returned without being shown.
            return new CreditNotesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToCreditNotesWithInventory(lines));
        }
    }
}
