/*
 * Forwards application-activity records to ApplicationUsageDl: adding an activity, listing
 * activities still pending upload, and marking a set of them uploaded by their Guid keys. Each
 * call builds a fresh ApplicationUsageDl and, on failure, logs the exception detail and rethrows
 * it unchanged.
 */
using LocalDbDataLayer.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity.Interface;
using LocalDbDataLayer;
using LocalDbBusinessLayer.Interface;
using Utility;

namespace LocalDbBusinessLayer
{
    public class ApplicationUsageBl : IApplicationUsageBl
    {
        #region Private Variable(s)

        /// <summary>
        /// Per-instance logger keyed to this class, used for the error entries below.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        public void AddActivity(IActivityMaster activityMaster)
        {
            try
            {
                new ApplicationUsageDl().AddActivity(activityMaster);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding application acitivity. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Receives the Guid keys of the activities to flag; ApplicationUsageDl decides what an
        /// empty or null list does.
        /// </summary>
        public void MarkActivityUpload(List<Guid> uploadKeys)
        {
            try
            {
                new ApplicationUsageDl().MarkActivityUpload(uploadKeys);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking the activity uploaded. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the list ApplicationUsageDl produces, unaltered.
        /// </summary>
        public List<IActivityMaster> GetPendingUploadActivity()
        {
            try
            {
                return new ApplicationUsageDl().GetPendingUploadActivity();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while get pending application activity. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
