/*
 * Holds a vendor name and its balance, stored as a string.
 */
namespace BusinessEntity.QuickBooks
{
    public class VendorBalanceEntity
    {
        public string VendorName { get; set; }

        public string VendorBalance { get; set; }
    }
}
