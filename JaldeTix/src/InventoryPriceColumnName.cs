namespace JaldeTix
{
    /// <summary>
    /// The inventory column whose change starts the amount calculation of a row.
    /// </summary>
    public enum InventoryPriceColumnName
    {
        InventoryQty,
        InventoryRate,
        Discount
    }
}
