/*
 * Reuses the Meesho B2C sales mapping screen for sales returns. Its tax reading and settings are
 * inherited, and the note fields go ahead of the sales fields. Mappings live in the store chosen
 * by the extra true argument, and the lines open in the credit notes with inventory screen.
 */
using BusinessEntity.ECommerce.Meesho;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Meesho.B2C
{
    /// <summary>
    /// Maps the Meesho B2C sales return report's columns and turns each row into an item line of a credit note.
    /// </summary>
    public class MeeshoB2CSalesReturnFieldMappingWithInventoryForm : MeeshoB2CFieldMappingWithInventoryForm
    {
        /// <summary>
        /// Credit_Note_Number and Credit_Note_Date become the first two fields of the list.
        /// </summary>
        public MeeshoB2CSalesReturnFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MeeshoDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Meesho B2C Sales Return Field Mapping", "Credit_Note_Number", "Credit_Note_Date")
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            return UiHelper.GetMeeshoB2CFieldMappings(CompanyId, true)?.Select(m => (m.PririRaColumnName, m.MeeshoColumnName)).ToList();
        }

        protected override List<(string Field, string Columns)> GetDefaultFieldMappings()
        {
            // The note number and date reuse the columns of the invoice number and date:
            // sub_order_num and order_date.
            return base.GetDefaultFieldMappings().Concat(new[] { ("Credit_Note_Number", "sub_order_num"), ("Credit_Note_Date", "order_date") }).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteMeeshoB2CFieldMappings(CompanyId, true);
            // The extra true argument keeps return mappings apart from the sales mappings of the
            // parent screen.
            UiHelper.AddMeeshoB2CFieldMapping(CompanyId, fieldMappings.Select(m => new MeeshoFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName, true);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new CreditNotesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToCreditNotesWithInventory(lines));
        }
    }
}
