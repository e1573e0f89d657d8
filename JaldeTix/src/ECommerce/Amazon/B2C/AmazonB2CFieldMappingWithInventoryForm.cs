/*
 * Supplies the B2C sales report's pieces to the base mapping form: the company's saved column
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

namespace JaldeTix.ECommerce.Amazon.B2C
{
    /// <summary>
    /// Maps the Amazon B2C sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class AmazonB2CFieldMappingWithInventoryForm : AmazonFieldMappingWithInventoryForm
    {
        /// <summary>
        /// The questionnaire form creates this form on both of its accounting paths; here the base
        /// constructor gets a false flag.
        /// </summary>
        public AmazonB2CFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, AmazonDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Amazon B2C Sales Field Mapping", false)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            // When the helper returns null, so does this method; each stored mapping becomes a
            // (Field, Columns) pair.
            return UiHelper.GetAmazonB2CFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.AmazonColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteAmazonB2CFieldMappings(CompanyId);
            UiHelper.AddAmazonB2CFieldMapping(CompanyId, fieldMappings.Select(m => new AmazonFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            // The sales form is only built and returned; the caller decides when to show it.
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
