using BusinessEntity.GSTR2B;

namespace LocalDbDataLayer.Interface.GSTR2B
{
    /// <summary>
    /// Contract for one company's stored GSTR2B settings.
    /// </summary>
    public interface IGstr2BSettingDl
    {
        void AddGstr2BSetting(GSTR2BSetting gstr2BSetting, string userName);

        void DeleteGstr2BSettings();

        GSTR2BSetting GetGstr2BSettings();
    }
}
