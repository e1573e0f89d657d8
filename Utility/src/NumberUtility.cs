/*
 * Splits a total into a rounded total and the round-off amount. The rounding is chosen by an
 * exact, case-sensitive mode string.
 */
using System;
using System.Reflection;
using Utility.Interface;
using log4net;

namespace Utility
{
    public class NumberUtility : INumberUtility
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public void GetRoundOffAndTotalValues(string roundOffType, decimal total, out decimal newTotal, out decimal newRoundOff)
        {
            try
            {
                // Both outputs must be set on every path. An unrecognised mode leaves both at
                // zero, not at the original total.
                newTotal = 0;
                newRoundOff = 0;
                switch (roundOffType)
                {
                    case "Upward Rounding":
                        newTotal = Math.Ceiling(total);
                        // Round-off is the new total minus the original. For example, 10.2 gives
                        // 11 and 0.8 here, while the Floor branch gives 10 and -0.2.
                        newRoundOff = newTotal - total;
                        break;
                    case "Downward Rounding":
                        newTotal = Math.Floor(total);
                        newRoundOff = newTotal - total;
                        break;
                    case "Normal Rounding":
                        // AwayFromZero moves halves outward, so 10.5 becomes 11 and -10.5 becomes
                        // -11.
                        newTotal = Math.Round(total, 0, MidpointRounding.AwayFromZero);
                        newRoundOff = newTotal - total;
                        break;
                    case "No Rounding":
                        newTotal = total;
                        newRoundOff = newTotal - total;
                        break;
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while getting round off and total values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
