/*
 * One named application setting stored as a name and value string pair, with creator and creation
 * time. The parameterless constructor leaves every property at its default; the other sets only
 * name and value.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity
{
    public class PririRaAppSettings : IPririRaAppSettings
    {
        public PririRaAppSettings()
        {
        }

        public PririRaAppSettings(string appSettingsName, string appSettingsValue)
        {
            this.AppSettingsName = appSettingsName;
            this.AppSettingsValue = appSettingsValue;
        }

        public string AppSettingsName { get; set; }

        public string AppSettingsValue { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
