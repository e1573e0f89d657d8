/*
 * Carries a customer's name, decimal opening balance, and the GstRegisterationType and GstIn
 * strings, unvalidated.
 */
namespace BusinessEntity.QuickBooks
{
    public class CustomerEntity
    {
        public string Name { get; set; }

        public decimal OpeningBalance { get; set; }

        public string GstRegisterationType { get; set; }

        public string GstIn { get; set; }
    }
}
