/*
 * Forwards GSTR-2A setting add, delete and read calls to Gstr2ASettingDl for the company id fixed
 * at construction. Each method builds its own data-layer object, so CompanyId is the only state
 * carried between calls. Exceptions are logged with their detail and rethrown.
 */
using System;
using System.Reflection;
using BusinessEntity.GSTR2A;
using LocalDbBusinessLayer.Interface.GSTR2A;
using LocalDbDataLayer.GSTR2A;
using LocalDbDataLayer.Interface.GSTR2A;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.GSTR2A
{
    public class Gstr2ASettingBl : IGstr2ASettingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Assigned during construction, so GetCurrentMethod().DeclaringType is this class and
        /// names the logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Gstr2ASettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// A single setting object is passed through with userName; neither is checked for null
        /// here.
        /// </summary>
        public void AddGstr2ASetting(GSTR2ASetting gstr2ASetting, string userName)
        {
            try
            {
                IGstr2ASettingDl gstr2ASettingDl = new Gstr2ASettingDl(CompanyId);
                gstr2ASettingDl.AddGstr2ASetting(gstr2ASetting, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding gstr2A setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the caught exception with its stack trace intact.
                throw;
            }

        }

        public void DeleteGstr2ASettings()
        {
            try
            {
                IGstr2ASettingDl gstr2ASettingDl = new Gstr2ASettingDl(CompanyId);
                gstr2ASettingDl.DeleteGstr2ASettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting gstr2A setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// No default is built here; the caller receives exactly what the data layer returns for
        /// CompanyId.
        /// </summary>
        public GSTR2ASetting GetGstr2ASettings()
        {
            try
            {
                IGstr2ASettingDl gstr2ASettingDl = new Gstr2ASettingDl(CompanyId);
                return gstr2ASettingDl.GetGstr2ASettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting gstr2A setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
