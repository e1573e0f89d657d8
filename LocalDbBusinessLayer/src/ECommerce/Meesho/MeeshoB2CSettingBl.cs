/*
 * Saves and reads Meesho B2C settings for one company through MeeshoB2CSettingDl. There are two
 * kinds of data: general settings and GST ledger settings. Both are written in one add call and
 * read back through two get methods. CompanyId and IsSalesReturn go to every data-layer object, so
 * each instance works with only one of the two setting sets. Every method logs and rethrows any
 * exception.
 */
using BusinessEntity.ECommerce.Meesho;
using LocalDbBusinessLayer.Interface.ECommerce.Meesho;
using LocalDbDataLayer.ECommerce.Meesho;
using LocalDbDataLayer.Interface.ECommerce.Meesho;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer.ECommerce.Meesho
{
    public class MeeshoB2CSettingBl : IMeeshoB2CSettingBl
    {
        /// <summary>
        /// Set once. Together with IsSalesReturn, it scopes every data-layer call made by this
        /// class.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Created during construction, so log entries name this class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Whether this instance keeps the sales return import's settings rather than the sales import's.</summary>
        public bool IsSalesReturn { get; }

        /// <summary>
        /// The isSalesReturn argument defaults to false, so an instance made with only a company
        /// works on the sales settings.
        /// </summary>
        public MeeshoB2CSettingBl(Guid companyId, bool isSalesReturn = false)
        {
            CompanyId = companyId;
            IsSalesReturn = isSalesReturn;
        }

        /// <summary>
        /// Both lists, the user name and the IsSalesReturn flag are handed to the data layer in one
        /// call. No checks are made here.
        /// </summary>
        public void AddMeeshoB2CSettings(List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName)
        {
            try
            {
                IMeeshoB2CSettingDl dl = new MeeshoB2CSettingDl(CompanyId, IsSalesReturn);
                dl.AddMeeshoB2CSettings(meeshoSettings, meeshoGstLedgerSettings, userName);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while adding Meesho setting B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                // The bare throw passes the original exception and its stack trace back to the
                // caller.
                throw;
            }
        }

        public void DeleteMeeshoB2CSettings()
        {
            try
            {
                IMeeshoB2CSettingDl dl = new MeeshoB2CSettingDl(CompanyId, IsSalesReturn);
                dl.DeleteMeeshoB2CSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while deleting Meesho settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Returns general settings only, for the set chosen by IsSalesReturn. Ledger settings come
        /// from GetMeeshoB2CGstLedgerSettings.
        /// </summary>
        public List<MeeshoSettings> GetMeeshoB2CSettings()
        {
            try
            {
                IMeeshoB2CSettingDl dl = new MeeshoB2CSettingDl(CompanyId, IsSalesReturn);
                return dl.GetMeeshoB2CSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Meesho settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This read uses its own data-layer object built with the same company and flag, so it
        /// does not depend on GetMeeshoB2CSettings having been called first.
        /// </summary>
        public List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings()
        {
            try
            {
                IMeeshoB2CSettingDl dl = new MeeshoB2CSettingDl(CompanyId, IsSalesReturn);
                return dl.GetMeeshoB2CGstLedgerSettings();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting Meesho gst ledger settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
