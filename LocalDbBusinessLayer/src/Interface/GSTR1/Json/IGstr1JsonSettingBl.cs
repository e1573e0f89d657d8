using BusinessEntity.GSTR1.JSON;

namespace LocalDbBusinessLayer.Interface.GSTR1.Json
{
    /// <summary>
    /// Contract for one company's stored GSTR1 JSON settings.
    /// </summary>
    public interface IGstr1JsonSettingBl
    {
        void AddGstr1JsonSetting(GSTR1JsonSetting gstr1Setting, string userName);

        void DeleteGstr1JsonSettings();

        GSTR1JsonSetting GetGstr1JsonSettings();
    }
}
