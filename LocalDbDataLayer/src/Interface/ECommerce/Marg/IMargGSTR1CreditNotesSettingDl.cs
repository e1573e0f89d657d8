using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbDataLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 credit notes settings.
    /// </summary>
    public interface IMargGSTR1CreditNotesSettingDl
    {
        void AddMargGSTR1CreditNotesSettings(List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        List<MargGSTR1Settings> GetMargGSTR1CreditNotesSettings();

        List<MargGstLedgerSettings> GetMargGSTR1CreditNotesGstLedgerSettings();

        void DeleteMargGSTR1CreditNotesSettings();
    }
}
