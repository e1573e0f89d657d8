using BusinessEntity.GSTR2A;

namespace LocalDbBusinessLayer.Interface.GSTR2A
{
    /// <summary>
    /// Contract for one company's stored GSTR2A settings.
    /// </summary>
    public interface IGstr2ASettingBl
    {
        void AddGstr2ASetting(GSTR2ASetting gstr2ASetting, string userName);

        void DeleteGstr2ASettings();

        GSTR2ASetting GetGstr2ASettings();
    }
}
