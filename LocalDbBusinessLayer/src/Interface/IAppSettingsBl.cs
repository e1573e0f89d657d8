/*
 * Contract for application settings: read all, read one by name, delete all, and add a list with
 * the user name.
 */
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface IAppSettingsBl
    {
        List<IPririRaAppSettings> GetAppSettings();
        IPririRaAppSettings GetAppSettings(string appSettingName);
        void DeleteAllAppSettings();
        void AddAppSettings(List<IPririRaAppSettings> appSettings, string userName);
    }
}
