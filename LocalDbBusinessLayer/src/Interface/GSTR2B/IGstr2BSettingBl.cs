using BusinessEntity.GSTR2B;

namespace LocalDbBusinessLayer.Interface.GSTR2B
{
    /// <summary>
    /// Contract for one company's stored GSTR2B settings.
    /// </summary>
    public interface IGstr2BSettingBl
    {
        void AddGstr2BSetting(GSTR2BSetting gstr2BSetting, string userName);

        void DeleteGstr2BSettings();

        GSTR2BSetting GetGstr2BSettings();
    }
}
