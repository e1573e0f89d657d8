/*
 * Reuses the Shopify B2C sales mapping screen for sales returns. Tax reading and settings are
 * inherited, and the note fields go ahead of the sales fields. Mappings live in the store chosen
 * by the extra true argument, and the lines open in the credit notes with inventory screen.
 */
using BusinessEntity.ECommerce.Shopify;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Shopify.B2C
{
    /// <summary>
    /// Maps the Shopify B2C sales return report's columns and turns each row into an item line of a credit note.
    /// </summary>
    public class ShopifyB2CSalesReturnFieldMappingWithInventoryForm : ShopifyB2CFieldMappingWithInventoryForm
    {
        /// <summary>
        /// Credit_Note_Number and Credit_Note_Date are placed before the inherited sales fields.
        /// </summary>
        public ShopifyB2CSalesReturnFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, ShopifyDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Shopify B2C Sales Return Field Mapping", "Credit_Note_Number", "Credit_Note_Date")
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            return UiHelper.GetShopifyB2CFieldMappings(CompanyId, true)?.Select(m => (m.PririRaColumnName, m.ShopifyColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // The note number comes from the Name column like the invoice number, and the note
            // date comes from Created at.
            return base.GetDefaultFieldMappings().Concat(new[] { ("Credit_Note_Number", "Name"), ("Credit_Note_Date", "Created at") }).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteShopifyB2CFieldMappings(CompanyId, true);
            // The extra true argument keeps return mappings apart from the sales mappings of the
            // parent screen.
            UiHelper.AddShopifyB2CFieldMapping(CompanyId, fieldMappings.Select(m => new ShopifyFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName, true);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new CreditNotesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToCreditNotesWithInventory(lines));
        }
    }
}
