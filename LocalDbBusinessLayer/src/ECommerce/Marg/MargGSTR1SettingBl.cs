/*
 * Stores, clears and reads GSTR1 settings for one company, where a settings write covers two lists
 * at once: MargGSTR1Settings and MargGstLedgerSettings. AddMargGSTR1Settings forwards both, with
 * the user name, to MargGSTR1SettingDl in a single call. The two lists are read back through
 * separate Get methods. Each method creates its own data-layer object from CompanyId, and logs and
 * then rethrows any exception.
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
    public class MargGSTR1SettingBl : IMargGSTR1SettingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public MargGSTR1SettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// Neither list nor the user name is checked here, so the data layer receives them exactly
        /// as passed.
        /// </summary>
        public void AddMargGSTR1Settings(List<MargGSTR1Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // Built for each call with CompanyId, so nothing is kept on the instance between
                // calls.
                IMargGSTR1SettingDl marSettingDl = new MargGSTR1SettingDl(CompanyId);
                marSettingDl.AddMargGSTR1Settings(margSettings,margGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding marg setting b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw after logging hands the original exception, stack trace included,
                // back to the caller.
                throw;
            }
        }
        /// <summary>
        /// Takes no arguments, so only the company id reaches the data layer.
        /// </summary>
        public void DeleteMargGSTR1Settings()
        {
            try
            {
                IMargGSTR1SettingDl marSettingDl = new MargGSTR1SettingDl(CompanyId);
                marSettingDl.DeleteMargGSTR1Settings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting marg settings b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<MargGSTR1Settings> GetMargGSTR1Settings()
        {
            try
            {
                IMargGSTR1SettingDl marSettingDl = new MargGSTR1SettingDl(CompanyId);
                return marSettingDl.GetMargGSTR1Settings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg settings b2b. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns only the GST ledger list written alongside the GSTR1 settings. Use
        /// GetMargGSTR1Settings for the other list.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR1GstLedgerSettings()
        {
            try
            {
                IMargGSTR1SettingDl marSettingDl = new MargGSTR1SettingDl(CompanyId);
                return marSettingDl.GetMargGSTR1GstLedgerSettings();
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
