using BusinessEntity.GSTR1;

namespace LocalDbBusinessLayer.Interface.GSTR1.EInvoice
{
    /// <summary>
    /// Contract for one company's stored GSTR1 e-invoice settings.
    /// </summary>
    public interface IGstr1EInvoiceSettingBl
    {
        void AddGstr1EInvoiceSetting(GSTR1EInvoiceSetting gstr1Setting, string userName);

        void DeleteGstr1EInvoiceSettings();

        GSTR1EInvoiceSetting GetGstr1EInvoiceSettings();
    }
}
