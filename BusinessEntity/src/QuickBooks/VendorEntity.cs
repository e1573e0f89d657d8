/*
 * Carries a vendor's name, decimal opening balance, and GstRegisterationType and GstIn strings,
 * unvalidated.
 */
namespace BusinessEntity.QuickBooks
{
    public class VendorEntity
    {
        public string Name { get; set; }

        public decimal OpeningBalance { get; set; }

        public string GstRegisterationType { get; set; }

        public string GstIn { get; set; }
    }
}
