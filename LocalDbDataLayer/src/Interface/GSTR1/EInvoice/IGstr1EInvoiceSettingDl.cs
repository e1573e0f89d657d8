using BusinessEntity.GSTR1;

namespace LocalDbDataLayer.Interface.GSTR1.EInvoice
{
    /// <summary>
    /// Contract for one company's stored GSTR1 e-invoice settings.
    /// </summary>
    public interface IGstr1EInvoiceSettingDl
    {
        void AddGstr1EInvoiceSetting(GSTR1EInvoiceSetting gstr1EInvoiceSetting, string userName);

        void DeleteGstr1EInvoiceSettings();

        GSTR1EInvoiceSetting GetGstr1EInvoiceSettings();
    }
}
