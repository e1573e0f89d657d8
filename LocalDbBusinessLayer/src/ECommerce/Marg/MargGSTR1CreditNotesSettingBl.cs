/*
 * Stores and reads GSTR1 credit note settings for one company through
 * MargGSTR1CreditNotesSettingDl. There are two kinds of data: general settings and GST ledger
 * settings. They are written together in one add call but read back through two separate get
 * methods. Every method creates a data-layer object from CompanyId, makes one call, and on failure
 * logs the exception detail before rethrowing it.
 */
using BusinessEntity.ECommerce.Marg;
using LocalDbBusinessLayer.Interface.ECommerce.Marg;
using LocalDbDataLayer.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Marg
{
    public class MargGSTR1CreditNotesSettingBl : IMargGSTR1CreditNotesSettingBl
    {
        /// <summary>
        /// Fixed at construction and passed to each data-layer object, so all reads and writes stay
        /// within this company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Resolved while the constructor runs, so DeclaringType is this class and log lines are
        /// tagged with its name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MargGSTR1CreditNotesSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Both lists and the user name travel to the data layer in a single call. Any rule about
        /// how the two lists relate is left to the data layer.
        /// </summary>
        public void AddMargGSTR1CreditNotesSettings(List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                IMargGSTR1CreditNotesSettingDl dl = new MargGSTR1CreditNotesSettingDl(CompanyId);
                dl.AddMargGSTR1CreditNotesSettings(margSettings, margGstLedgerSettings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding marg setting b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // A bare throw keeps the original exception and its stack trace after logging.
                throw;
            }
        }

        public void DeleteMargGSTR1CreditNotesSettings()
        {
            try
            {
                IMargGSTR1CreditNotesSettingDl dl = new MargGSTR1CreditNotesSettingDl(CompanyId);
                dl.DeleteMargGSTR1CreditNotesSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting marg settings b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns only the general settings. The GST ledger settings saved alongside them must be
        /// fetched with GetMargGSTR1CreditNotesGstLedgerSettings.
        /// </summary>
        public List<MargGSTR1Settings> GetMargGSTR1CreditNotesSettings()
        {
            try
            {
                IMargGSTR1CreditNotesSettingDl dl = new MargGSTR1CreditNotesSettingDl(CompanyId);
                return dl.GetMargGSTR1CreditNotesSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting marg settings b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// A separate data-layer object is created here as well, so this read is independent of
        /// GetMargGSTR1CreditNotesSettings.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR1CreditNotesGstLedgerSettings()
        {
            try
            {
                IMargGSTR1CreditNotesSettingDl dl = new MargGSTR1CreditNotesSettingDl(CompanyId);
                return dl.GetMargGSTR1CreditNotesGstLedgerSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting marg gst ledger settings b2b. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
