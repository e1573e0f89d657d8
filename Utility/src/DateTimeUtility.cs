/*
 * Finds the first day of the financial year, which starts on 1 April, for a given date. Any
 * failure is logged and then rethrown.
 */
using System;
using System.Reflection;
using log4net;

namespace Utility
{
    public class DateTimeUtility
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public DateTimeUtility()
        {
        }

        public DateTime GetStartDateForFinancialYear(DateTime currentDate)
        {
            try
            {
                // Dates from April to December belong to the year that began this April, so month
                // 2 of year Y gives 1 April of year Y-1.
                if (currentDate.Month >= 4)
                {
                    return new DateTime(currentDate.Year, 4, 1);
                }
                else
                {
                    return new DateTime(currentDate.Year - 1, 4, 1);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error(string.Format("Exception while calling GetStartDateForFinancialYear for {0}. Exception: {1}", currentDate, ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }
    }
}
