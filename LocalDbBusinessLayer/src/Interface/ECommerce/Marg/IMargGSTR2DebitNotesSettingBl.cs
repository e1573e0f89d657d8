using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 debit notes settings.
    /// </summary>
    public interface IMargGSTR2DebitNotesSettingBl
    {
        void AddMargGSTR2DebitNotesSettings(List<MargGSTR2Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR2DebitNotesSettings();

        List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings();

        List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings();
    }
}
