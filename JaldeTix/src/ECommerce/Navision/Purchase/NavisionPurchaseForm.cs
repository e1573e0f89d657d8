using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Navision.Sales;
using JaldeTix.Helper.Interface;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Navision.Purchase
{
    /// <summary>
    /// Reads a Navision invoice printout received from a supplier like the Navision sales screen
    /// does, and opens its item lines as a purchase with inventory, the invoice's party being the
    /// supplier.
    /// </summary>
    public class NavisionPurchaseForm : NavisionSalesForm
    {
        public NavisionPurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata)
        {
            Text = "Navision Purchase Form";
        }

        /// <summary>Blank leaves the voucher type to the purchase screen.</summary>
        protected virtual string VoucherType => string.Empty;

        protected override string FileKind => "Purchase";

        protected override void ShowInventoryForm(List<SalesWithInventoryEntity> salesWithInventoryEntities)
        {
            List<PurchaseWithInventoryEntity> purchaseWithInventoryEntities = salesWithInventoryEntities.Select(s => new PurchaseWithInventoryEntity
            {
                SupplierName = s.CustomerName,
                SupplierGstIn = s.CustomerGstIn,
                PlaceOfSupply = s.PlaceOfSupply,
                InventoryName = s.InventoryName,
                HsnCode = s.HsnCode,
                InventoryQty = s.InventoryQty,
                InventoryRate = s.InventoryRate,
                UnitOfMeasurement = s.UnitOfMeasurement,
                InvoiceNumber = s.InvoiceNumber,
                InvoiceDate = s.InvoiceDate,
                VoucherType = VoucherType
            }).ToList();
            new PurchaseWithInventoryForm(FileUtility, UiHelper, EntityMetadata, purchaseWithInventoryEntities) { ApplyInventoryCalculationsRunTime = true }.Show();
        }
    }
}
