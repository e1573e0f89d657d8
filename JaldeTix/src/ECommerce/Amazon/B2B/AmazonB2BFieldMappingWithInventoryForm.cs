/*
 * Supplies the B2B sales report's pieces to the base mapping form: the company's saved column
 * mappings are read and replaced through the UI helper, and mapped lines feed a new sales voucher
 * form.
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

namespace JaldeTix.ECommerce.Amazon.B2B
{
    /// <summary>
    /// Maps the Amazon B2B sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class AmazonB2BFieldMappingWithInventoryForm : AmazonFieldMappingWithInventoryForm
    {
        /// <summary>
        /// Title and a false flag go to the base constructor; the sales return form passes true.
        /// </summary>
        public AmazonB2BFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, AmazonDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Amazon B2B Sales Field Mapping", false)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // A null from the helper yields null, not an empty list; each stored mapping becomes a
            // (Field, Columns) pair.
            return UiHelper.GetAmazonB2BFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.AmazonColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteAmazonB2BFieldMappings(CompanyId);
            UiHelper.AddAmazonB2BFieldMapping(CompanyId, fieldMappings.Select(m => new AmazonFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            // The form is built and returned but not shown here.
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
