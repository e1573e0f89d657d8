namespace JaldeTix
{
    /// <summary>
    /// The inventory column whose edit makes the screens work out the amount again from quantity, rate and discount.
    /// </summary>
    public enum InventoryPriceColumnName
    {
        InventoryQty,
        InventoryRate,
        Discount
    }
}
