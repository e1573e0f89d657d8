using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using Utility.Interface;

namespace JaldeTix.ECommerce.Navision.Purchase
{
    /// <summary>
    /// A Navision delivery challan received from a supplier: read like a Navision purchase and
    /// posted as a receipt note.
    /// </summary>
    public class NavisionDeliveryChallanPurchaseForm : NavisionPurchaseForm
    {
        public NavisionDeliveryChallanPurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata)
        {
            Text = "Navision Delivery Challan Purchase Form";
        }

        protected override string VoucherType => "Receipt Note";
    }
}
