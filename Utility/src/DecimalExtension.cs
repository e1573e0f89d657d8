/*
 * Formats a decimal as a short string with a Cr, L or K suffix. It checks the largest magnitude
 * first, so each number gets only one suffix.
 */
using log4net;
using System;
using System.Globalization;
using System.Reflection;

namespace Utility
{
    public static class DecimalExtension
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static string ToKMB(this decimal num)
        {
            try
            {
               // The thresholds test both signs, so negative numbers get suffixes too. For
               // example, 1234567 fails this test and passes the next, which gives 12.3L; the
               // suffixed strings use the current culture's decimal separator.
               if (num >= 10000000 || num <= -10000000)//Convert to Crore
                     return Math.Round((num/10000000),1).ToString()+"Cr";

                if (num >= 100000 || num <= -100000)
                     return Math.Round((num/ 100000), 1).ToString()+"L"; //Convert to Lacs

                if (num >= 1000 || num <= -1000)
                     return Math.Round((num / 1000), 1).ToString()+ "K"; //Convert to Thousand

                return num.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception whie converting decimal into KMP string. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
