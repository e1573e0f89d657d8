/*
 * Forwards GSTR-1 JSON setting add, delete and read calls to Gstr1JsonSettingDl, scoped only by
 * the company id given to the constructor. A new data-layer object is created per call, so nothing
 * besides CompanyId is shared between calls. Every exception is logged and then rethrown
 * unchanged.
 */
using System;
using System.Reflection;
using BusinessEntity.GSTR1.JSON;
using LocalDbBusinessLayer.Interface.GSTR1.Json;
using LocalDbDataLayer.GSTR1.Json;
using LocalDbDataLayer.Interface.GSTR1.Json;
using log4net;
using Utility;

namespace LocalDbBusinessLayer.GSTR1.Json
{
    public class Gstr1JsonSettingBl : IGstr1JsonSettingBl
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Created as part of construction, so the logger takes this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Gstr1JsonSettingBl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// The setting and userName reach the data layer as given; no validation happens here.
        /// </summary>
        public void AddGstr1JsonSetting(GSTR1JsonSetting gstr1Setting, string userName)
        {
            try
            {
                IGstr1JsonSettingDl gstr1SettingDl = new Gstr1JsonSettingDl(CompanyId);
                gstr1SettingDl.AddGstr1JsonSetting(gstr1Setting, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding gstr1 Json setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrow with a bare throw preserves the stack trace after the error is logged.
                throw;
            }

        }

        public void DeleteGstr1JsonSettings()
        {
            try
            {
                IGstr1JsonSettingDl gstr1SettingDl = new Gstr1JsonSettingDl(CompanyId);
                gstr1SettingDl.DeleteGstr1JsonSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting gstr1 Json setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The data layer's result is returned as is, with no fallback supplied at this layer.
        /// </summary>
        public GSTR1JsonSetting GetGstr1JsonSettings()
        {
            try
            {
                IGstr1JsonSettingDl gstr1SettingDl = new Gstr1JsonSettingDl(CompanyId);
                return gstr1SettingDl.GetGstr1JsonSettings();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting gstr1 Json setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
