/*
 * Lists the contexts; members take the implicit values 0 to 7 in declaration order.
 */
namespace BusinessEntity
{
    public enum PririRaContext
    {
        Bank, Purchase, PurchaseWithInvenctory, Sales, SalesWithInventory, Cash, CashWithForeignCurrencyBook, Tally
    }
}
