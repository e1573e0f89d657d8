/*
 * Holds a customer name and its balance, stored as a string.
 */
namespace BusinessEntity.QuickBooks
{
    public class CustomerBalanceEntity
    {
        public string CustomerName { get; set; }

        public string CustomerBalance { get; set; }
    }
}
