/*
 * Contract for computing a rounded total and its round-off amount from a round-off type.
 */
namespace Utility.Interface
{
    public interface INumberUtility
    {
        void GetRoundOffAndTotalValues(string roundOffType, decimal total, out decimal newTotal,
            out decimal newRoundOff);
    }
}
