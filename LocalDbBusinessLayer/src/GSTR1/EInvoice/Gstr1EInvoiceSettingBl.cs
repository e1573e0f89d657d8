/*
 * Forwards GSTR-1 e-invoice setting add, delete and read calls to Gstr1EInvoiceSettingDl for the
 * company id fixed at construction. Each call builds a new data-layer object, so CompanyId is the
 * only shared state, and no call order is enforced. Failures are logged with their detail and
 * rethrown to the caller.
 */
using System;
using System.Reflection;
using BusinessEntity.GSTR1;
using LocalDbBusinessLayer.Interface.GSTR1.EInvoice;
using LocalDbDataLayer.GSTR1.EInvoice;
using LocalDbDataLayer.Interface.GSTR1.EInvoice;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.GSTR1.EInvoice
{
    public class Gstr1EInvoiceSettingBl : IGstr1EInvoiceSettingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Initialized during construction, so the declaring type resolves to this class and names
        /// the logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Gstr1EInvoiceSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Takes a single setting object rather than a list; it and userName are handed on
        /// unchanged, with no null check at this layer.
        /// </summary>
        public void AddGstr1EInvoiceSetting(GSTR1EInvoiceSetting gstr1Setting, string userName)
        {
            try
            {
                IGstr1EInvoiceSettingDl gstr1SettingDl = new Gstr1EInvoiceSettingDl(CompanyId);
                gstr1SettingDl.AddGstr1EInvoiceSetting(gstr1Setting, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding gstr1 EInvoice setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original exception and stack trace, so logging does not
                // hide the failure.
                throw;
            }

        }

        public void DeleteGstr1EInvoiceSettings()
        {
            try
            {
                IGstr1EInvoiceSettingDl gstr1SettingDl = new Gstr1EInvoiceSettingDl(CompanyId);
                gstr1SettingDl.DeleteGstr1EInvoiceSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting gstr1 EInvoice setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns whatever the data layer returns for CompanyId; this method adds no default value
        /// and no null handling of its own.
        /// </summary>
        public GSTR1EInvoiceSetting GetGstr1EInvoiceSettings()
        {
            try
            {
                IGstr1EInvoiceSettingDl gstr1SettingDl = new Gstr1EInvoiceSettingDl(CompanyId);
                return gstr1SettingDl.GetGstr1EInvoiceSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting gstr1 EInvoice setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
