namespace JaldeTix
{
    /// <summary>
    /// Column and member names of the inventory creation grid and its drop-down masters.
    /// </summary>
    public enum ColumnNames
    {
        StockGroupName,
        Unit,
        IsGstApplicable,
        SupplyType,
        HSNCode
    }
}
