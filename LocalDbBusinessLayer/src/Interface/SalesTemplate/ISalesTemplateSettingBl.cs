/*
 * Declares a contract that takes sales template settings and their GST ledger settings in a single
 * add call, yet returns each kind from its own getter.
 */
using BusinessEntity.SalesTemplate;
using System.Collections.Generic;

namespace LocalDbBusinessLayer.Interface.SalesTemplate
{
    public interface ISalesTemplateSettingBl
    {
        void AddSalesTemplateSettings(List<SalesTemplateSettings> salesTemplateSettings,
                                      List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettings,
                                      string userName);
        List<SalesTemplateSettings> GetSalesTemplateSettings();
        List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings();
        /// <summary>
        /// This call has no parameters, so it cannot target one template or one kind of setting.
        /// </summary>
        void DeleteSalesTemplateSettings();
                                      
    }
}
