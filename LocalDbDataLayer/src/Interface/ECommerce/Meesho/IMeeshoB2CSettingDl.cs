/*
 * Declares storage for B2C settings and their GST ledger settings; one call saves both lists under
 * a user name, and two getters return them separately.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Meesho;

namespace LocalDbDataLayer.Interface.ECommerce.Meesho
{
    /// <summary>
    /// Contract for one company's stored Meesho B2C settings.
    /// </summary>
    public interface IMeeshoB2CSettingDl
    {
        void AddMeeshoB2CSettings(List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName);

        List<MeeshoSettings> GetMeeshoB2CSettings();

        List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings();

        /// <summary>
        /// Takes no key or filter, so a caller cannot choose which stored entries it affects.
        /// </summary>
        void DeleteMeeshoB2CSettings();
    }
}
