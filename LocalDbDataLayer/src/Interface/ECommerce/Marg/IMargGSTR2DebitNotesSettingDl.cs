using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 debit notes settings.
    /// </summary>
    public interface IMargGSTR2DebitNotesSettingDl
    {
        void AddMargGSTR2DebitNotesSettings(List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings();

        List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings();

        void DeleteMargGSTR2DebitNotesSettings();
    }
}
