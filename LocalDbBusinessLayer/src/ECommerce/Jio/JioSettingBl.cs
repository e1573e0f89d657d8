/*
 * Business-layer front for the general settings of one company, made up of JioSettings entries and
 * JioGstLedgerSettings entries. AddJioSettings passes both lists and the user name to JioSettingDl
 * in one call. GetJioSettings and GetJioGstLedgerSettings each read one list back on its own, and
 * DeleteJioSettings clears without any filter argument. Every method builds a new data-layer
 * object with CompanyId, and failures are logged through log4net and rethrown.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.ECommerce.Jio;
using Utility;
using LocalDbBusinessLayer.Interface.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
namespace LocalDbBusinessLayer.ECommerce.Jio
{
    public class JioSettingBl : IJioSettingBl
    {
        public Guid CompanyId { get; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public JioSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }
        /// <summary>
        /// Inputs are not validated here, so null lists or a null user name are passed to the data
        /// layer as given.
        /// </summary>
        public void AddJioSettings(List<JioSettings> JioSettings,List<JioGstLedgerSettings> JioGstLedgerSettings, string userName)
        {
            try
            {
                IJioSettingDl jioSettingDl = new JioSettingDl( CompanyId);
                jioSettingDl.AddJioSettings(JioSettings,JioGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio setting . " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// The company id supplied at construction is the only scope handed to the data layer.
        /// </summary>
        public void DeleteJioSettings()
        {
            try
            {
                IJioSettingDl  jioSettingDl = new JioSettingDl(CompanyId);
                jioSettingDl.DeleteJioSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio settings . " +
                             "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioSettings> GetJioSettings()
        {
            try
            {
                IJioSettingDl  jioSettingDl = new JioSettingDl( CompanyId);
                return jioSettingDl.GetJioSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio settings . " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the GST ledger half of what AddJioSettings stores. Callers that need both lists
        /// must call both Get methods.
        /// </summary>
        public List<JioGstLedgerSettings> GetJioGstLedgerSettings()
        {
            try
            {
                IJioSettingDl  jioSettingDl = new JioSettingDl(CompanyId);
                return jioSettingDl.GetJioGstLedgerSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio gst ledger settings . " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
