/*
 * Passes application-setting reads and writes straight through to AppSettingsDl. It creates a new
 * data-layer object for each call, so apart from its logger this class keeps no state between
 * calls. Every method wraps its single call in a try/catch that logs the failure with full
 * exception detail and then rethrows the same exception, so callers still see the original
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.Interface;
using LocalDbBusinessLayer.Interface;
using LocalDbDataLayer;
using LocalDbDataLayer.Interface;
using Utility;

namespace LocalDbBusinessLayer
{
    public class AppSettingsBl : IAppSettingsBl
    {
        #region Private Variable(s)

        /// <summary>
        /// The logger is named after the declaring type, which reflection resolves when each
        /// instance is created.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public void AddAppSettings(List<IPririRaAppSettings> appSettings, string userName)
        {
            try
            {
                new AppSettingsDl().AddAppSettings(appSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace and exception type intact for the
                // caller.
                throw;
            }
        }

        public void DeleteAllAppSettings()
        {
            try
            {
                new AppSettingsDl().DeleteAllAppSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<IPririRaAppSettings> GetAppSettings()
        {
            try
            {
                return new AppSettingsDl().GetAppSettings();
            }
            catch (Exception ex)
            {
                // Both GetAppSettings overloads write the same message, so the log text alone does
                // not show which overload failed.
                _logger.Error("Exception while getting app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public IPririRaAppSettings GetAppSettings(string appSettingName)
        {
            try
            {
                return new AppSettingsDl().GetAppSettings(appSettingName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
