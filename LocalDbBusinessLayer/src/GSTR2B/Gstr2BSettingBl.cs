/*
 * Forwards GSTR-2B setting add, delete and read calls to Gstr2BSettingDl, scoped by the company id
 * given to the constructor. A fresh data-layer object per call leaves CompanyId as the only shared
 * state. Any failure is logged and then rethrown so the caller still sees it.
 */
using System;
using System.Reflection;
using BusinessEntity.GSTR2B;
using LocalDbBusinessLayer.Interface.GSTR2B;
using LocalDbDataLayer.GSTR2B;
using LocalDbDataLayer.Interface.GSTR2B;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.GSTR2B
{
    public class Gstr2BSettingBl : IGstr2BSettingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Built during construction, so the logger is named after this class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Gstr2BSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Setting and userName are forwarded unchanged, with no null or content checks at this
        /// layer.
        /// </summary>
        public void AddGstr2BSetting(GSTR2BSetting gstr2BSetting, string userName)
        {
            try
            {
                IGstr2BSettingDl gstr2BSettingDl = new Gstr2BSettingDl(CompanyId);
                gstr2BSettingDl.AddGstr2BSetting(gstr2BSetting, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding gstr2b setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw preserves the original exception and its stack trace.
                throw;
            }

        }

        public void DeleteGstr2BSettings()
        {
            try
            {
                IGstr2BSettingDl gstr2BSettingDl = new Gstr2BSettingDl(CompanyId);
                gstr2BSettingDl.DeleteGstr2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting gstr2b setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The data layer's result is returned directly, with no default or null handling added.
        /// </summary>
        public GSTR2BSetting GetGstr2BSettings()
        {
            try
            {
                IGstr2BSettingDl gstr2BSettingDl = new Gstr2BSettingDl(CompanyId);
                return gstr2BSettingDl.GetGstr2BSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting gstr2b setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
