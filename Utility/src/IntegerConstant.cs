/*
 * Named integer constants shared across the program: one row capacity limit and several small
 * numeric values.
 */
namespace Utility
{
    public class IntegerConstant
    {
        public const int MaxRowCapacity = 950;
        public const int Ten = 10;
        public const int Zero = 0;
        public const int Three = 3;
        public const int Five = 5;
        public const int Twelve = 12;
        public const int Eighteen = 18;
        public const int TwentyEight = 28;
        public const int One = 1;
    }
}
