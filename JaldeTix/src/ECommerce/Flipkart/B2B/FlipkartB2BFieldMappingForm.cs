using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart.B2B
{
    /// <summary>
    /// Maps the Flipkart B2B sales report's columns as the with-inventory screen does, into the same saved
    /// mapping, and turns its rows into sales vouchers of ledgers alone, one per invoice.
    /// </summary>
    public class FlipkartB2BFieldMappingForm : FlipkartB2BFieldMappingWithInventoryForm
    {
        public FlipkartB2BFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, FlipkartDataSettings dataSettings, DataTable dataTable)
            : base(fileUtility, uiHelper, entityMetadata, dataSettings, dataTable)
        {
        }

        protected override Form CreateUploadForm(List<Line> lines)
        {
            return new SalesForm(FileUtility, UiHelper, EntityMetadata, ToSales(lines));
        }
    }
}
