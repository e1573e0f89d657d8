/*
 * Handles GSTR2 debit-notes settings for one company through MargGSTR2DebitNotesSettingDl. Each
 * set of settings is a pair of lists, MargGSTR2Settings and MargGstLedgerSettings.
 * AddMargGSTR2DebitNotesSettings writes them together, and the two Get methods read them back
 * separately. The class keeps only the company id and a logger. Each method builds a new
 * data-layer object, forwards the call, and logs and rethrows any exception.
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
    public class MargGSTR2DebitNotesSettingBl : IMargGSTR2DebitNotesSettingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public MargGSTR2DebitNotesSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// Both lists travel to the data layer in one call with the user name. Nothing here checks
        /// them for null or emptiness.
        /// </summary>
        public void AddMargGSTR2DebitNotesSettings(List<MargGSTR2Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // Created for each call with CompanyId, so the instance holds no data-layer state
                // between operations.
                IMargGSTR2DebitNotesSettingDl marSettingDl = new MargGSTR2DebitNotesSettingDl(CompanyId);
                marSettingDl.AddMargGSTR2DebitNotesSettings(margSettings,margGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding marg setting b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; keeps the stack trace, so the caller sees the original failure after it
                // is logged.
                throw;
            }
        }
        /// <summary>
        /// Takes no arguments, so the company id given to the data layer is its only scope.
        /// </summary>
        public void DeleteMargGSTR2DebitNotesSettings()
        {
            try
            {
                IMargGSTR2DebitNotesSettingDl marSettingDl = new MargGSTR2DebitNotesSettingDl(CompanyId);
                marSettingDl.DeleteMargGSTR2DebitNotesSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting marg settings b2b. " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings()
        {
            try
            {
                IMargGSTR2DebitNotesSettingDl marSettingDl = new MargGSTR2DebitNotesSettingDl(CompanyId);
                return marSettingDl.GetMargGSTR2DebitNotesSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg settings b2b. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns only the GST ledger list. GetMargGSTR2DebitNotesSettings supplies the settings
        /// list that the add call stores with it.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings()
        {
            try
            {
                IMargGSTR2DebitNotesSettingDl marSettingDl = new MargGSTR2DebitNotesSettingDl(CompanyId);
                return marSettingDl.GetMargGSTR2DebitNotesGstLedgerSettings();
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
