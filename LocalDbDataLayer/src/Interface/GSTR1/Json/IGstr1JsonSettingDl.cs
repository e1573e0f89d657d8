using BusinessEntity.GSTR1.JSON;

namespace LocalDbDataLayer.Interface.GSTR1.Json
{
    /// <summary>
    /// Contract for one company's stored GSTR1 JSON settings.
    /// </summary>
    public interface IGstr1JsonSettingDl
    {
        void AddGstr1JsonSetting(GSTR1JsonSetting gstr1JsonSetting, string userName);

        void DeleteGstr1JsonSettings();

        GSTR1JsonSetting GetGstr1JsonSettings();
    }
}
