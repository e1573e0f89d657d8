/*
 * Supplies tables mapping GST percentage rates to display labels, with and without the zero rate.
 * Each call builds a new dictionary, so one caller's changes don't reach another's; any exception
 * is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace JaldeTix.Utility
{
    public class GstRateUtility
    {
        /// <summary>
        /// The logger is named after the declaring type and is used only by the catch blocks below.
        /// </summary>
        ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keys are whole percentages, so 18 maps to "Tax - 18%", not 0.18.
        /// </summary>
        public Dictionary<decimal, string> GetTaxRatesMap()
        {
            try
            {
                return new Dictionary<decimal, string>
                {
                    { Decimal.Zero, "Tax - 0%" },
                    { (decimal)3, "Tax - 3%" },
                    { (decimal)5, "Tax - 5%"},
                    { (decimal)12, "Tax - 12%" },
                    { (decimal)18, "Tax - 18%" },
                    { (decimal)28, "Tax - 28%" },
                };
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while setting sales types map. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// This holds the same entries minus key 0, so indexing it with Decimal.Zero throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<decimal, string> GetTaxWithoutZeroRatesMap()
        {
            try
            {
                return new Dictionary<decimal, string>
                {
                    { (decimal)3, "Tax - 3%" },
                    { (decimal)5, "Tax - 5%"},
                    { (decimal)12, "Tax - 12%" },
                    { (decimal)18, "Tax - 18%" },
                    { (decimal)28, "Tax - 28%" },
                };
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while setting sales types map. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
