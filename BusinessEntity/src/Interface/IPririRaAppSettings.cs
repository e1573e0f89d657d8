/*
 * Declares one named application setting held as a string value, together with creation audit
 * fields.
 */
using System;

namespace BusinessEntity.Interface
{
    public interface IPririRaAppSettings
    {
        string AppSettingsName { get; set; }
        string AppSettingsValue { get; set; }
        string CreatedBy { get; set; }
        DateTime CreatedDate { get; set; }
    }
}
