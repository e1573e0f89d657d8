/*
 * Validates a port and platform, stores them in static properties of BaseDL that every caller in
 * the process shares, and reads BaseDL's connection string back. Both methods log any exception
 * through the class-wide log4net logger and rethrow it.
 */
using BusinessLayer.Interface;
using DataLayer;
using System;
using System.Reflection;
using log4net;
using Utility;

namespace BusinessLayer
{
    public class BaseBL : IBaseBL
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void SetTallyInformation(string portNumber, string platform)
        {
            try
            {
                // Both checks run before either assignment, so a blank or whitespace-only value
                // such as "  " leaves both stored values untouched.
                if (string.IsNullOrWhiteSpace(portNumber))
                {
                    throw new Exception("Kindly provide valid Port number.");
                }
                if (string.IsNullOrWhiteSpace(platform))
                {
                    throw new Exception("Kindly provide valid platform number.");
                }

                BaseDL.PortNumber = portNumber;
                BaseDL.Platform = platform;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting tally information. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Rethrowing with throw keeps the original stack trace, including for the
                // validation errors raised above.
                throw;
            }
        }

        public string GetTallyConnectionString()
        {
            try
            {
                return BaseDL.ConnectionString;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting tally connection. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
