using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon.Vendor
{
    /// <summary>
    /// Maps the Amazon vendor sales report's columns and turns each row into an item line of a sales voucher.
    /// </summary>
    public class AmazonVendorFieldMappingWithInventoryForm : AmazonFieldMappingWithInventoryForm
    {
        public AmazonVendorFieldMappingWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, AmazonDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable, "Amazon Vendor Sales Field Mapping", false)
        {
        }

        protected override List<(string Field, string Columns)> GetFieldMappings()
        {
            return UiHelper.GetAmazonVendorFieldMappings(CompanyId)?.Select(m => (m.PririRaColumnName, m.AmazonColumnName)).ToList();
        }

        protected override void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings)
        {
            // The saved mapping is replaced wholesale: delete first, then add.
            UiHelper.DeleteAmazonVendorFieldMappings(CompanyId);
            UiHelper.AddAmazonVendorFieldMapping(CompanyId, fieldMappings.Select(m => new AmazonFieldMapping(m.Field, m.Columns)).ToList(), Environment.UserName);
        }

        protected override (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row)
        {
            // The vendor report gives one "GST Rate" ("18%"), read as the questionnaire reads it;
            // a row supplied within the company's state is local.
            decimal.TryParse(row["GST Rate"].ToString().Replace("%", string.Empty), out decimal rate);
            return (string.Equals(GetValue(row, "Place_of_Supply"), EntityMetadata.Company.StateName, StringComparison.OrdinalIgnoreCase), (int)rate);
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, ToSalesWithInventory(lines));
        }
    }
}
