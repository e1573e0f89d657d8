/*
 * Builds a device identifier string from the machine name, processor ID, motherboard serial number
 * and system drive serial number through the DeviceId builder, and logs any failure before
 * rethrowing it.
 */
using DeviceId;
using DeviceManagerUtility.Interface;
using log4net;
using System;
using System.Reflection;
using Utility;

namespace DeviceManagerUtility
{
    public class DeviceManager : IDeviceManager
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string GetDeviceId()
        {
            try
            {
                var deviceIdComponent = new DeviceIdBuilder()
                    .AddMachineName()
                    .AddProcessorId()
                    .AddMotherboardSerialNumber()
                    .AddSystemDriveSerialNumber()
                    .ToString();

                return deviceIdComponent;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting device Id. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The bare throw keeps the original stack trace, so callers get the exception
                // itself rather than an empty or partial identifier.
                throw;
            }
        }
    }
}
