/*
 * Company-scoped business layer for GSTR2 settings, handing every operation to MargGSTR2SettingDl.
 * A write passes MargGSTR2Settings and MargGstLedgerSettings, together with the user name, in one
 * AddMargGSTR2Settings call. Reads use GetMargGSTR2Settings and GetMargGSTR2GstLedgerSettings, one
 * per list, and DeleteMargGSTR2Settings takes no arguments. Each method creates a fresh data-layer
 * object with CompanyId, and any exception is logged through log4net before being rethrown.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.ECommerce.Marg;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
namespace LocalDbBusinessLayer.ECommerce.Marg
{
    public class MargGSTR2SettingBl : IMargGSTR2SettingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public MargGSTR2SettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// No validation happens here, so null or empty lists and the user name reach the data
        /// layer as passed.
        /// </summary>
        public void AddMargGSTR2Settings(List<MargGSTR2Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // A new data-layer object is made for each call; only CompanyId and the logger
                // stay on this instance.
                IMargGSTR2SettingDl marSettingDl = new MargGSTR2SettingDl(CompanyId);
                marSettingDl.AddMargGSTR2Settings(margSettings,margGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding marg setting b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Logging and then a bare throw records the failure and still passes the original
                // exception to the caller.
                throw;
            }
        }
        public void DeleteMargGSTR2Settings()
        {
            try
            {
                IMargGSTR2SettingDl marSettingDl = new MargGSTR2SettingDl(CompanyId);
                marSettingDl.DeleteMargGSTR2Settings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting marg settings b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the list from the data layer unchanged. Nothing is cached, so each call reads
        /// again.
        /// </summary>
        public List<MargGSTR2Settings> GetMargGSTR2Settings()
        {
            try
            {
                IMargGSTR2SettingDl marSettingDl = new MargGSTR2SettingDl(CompanyId);
                return marSettingDl.GetMargGSTR2Settings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg settings b2b. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the ledger list stored by AddMargGSTR2Settings, separately from the settings list.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2GstLedgerSettings()
        {
            try
            {
                IMargGSTR2SettingDl marSettingDl = new MargGSTR2SettingDl(CompanyId);
                return marSettingDl.GetMargGSTR2GstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg gst ledger settings b2b. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
