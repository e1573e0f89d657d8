namespace JaldeTix.ECommerce
{
    /// <summary>
    /// Numbers the credit notes with inventory screen compares column indexes and cell values with.
    /// </summary>
    internal static class NumericConstants
    {
        public const int MINUS_ONE = -1;
        public const int ZERO = 0;
        public const int ONE = 1;
        public const int TWO = 2;
        public const string ZERO_POINT_ZERO_ZERO_VALUE = "0.00";
    }

    internal static class GlobalConstants
    {
        public const decimal Hundred = 100;
    }
}
