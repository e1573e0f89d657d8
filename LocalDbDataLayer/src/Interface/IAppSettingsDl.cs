/*
 * Declares app-settings storage that can read every stored setting or one setting by name, clear
 * all settings, and add a list with a user name.
 */
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbDataLayer.Interface
{
    public interface IAppSettingsDl
    {
        List<IPririRaAppSettings> GetAppSettings();

        void DeleteAllAppSettings();

        void AddAppSettings(List<IPririRaAppSettings> appSettings, string userName);
        /// <summary>
        /// Overload of GetAppSettings that returns a single setting for the given name instead of a
        /// list.
        /// </summary>
        IPririRaAppSettings GetAppSettings(string appSettingName);
    }
}
