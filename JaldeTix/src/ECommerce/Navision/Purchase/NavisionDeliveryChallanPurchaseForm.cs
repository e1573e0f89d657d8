using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using Utility.Interface;

namespace JaldeTix.ECommerce.Navision.Purchase
{
    /// <summary>
    /// A Navision delivery challan received from a supplier: read like a Navision purchase and
    /// posted as a purchase with inventory.
    /// </summary>
    public class NavisionDeliveryChallanPurchaseForm : NavisionPurchaseForm
    {
        public NavisionDeliveryChallanPurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata)
        {
            Text = "Navision Delivery Challan Purchase Form";
        }

        // The purchase screen takes only voucher types under Purchase, so the user picks one there.
        protected override string FileKind => "Delivery Challan Purchase";
    }
}
