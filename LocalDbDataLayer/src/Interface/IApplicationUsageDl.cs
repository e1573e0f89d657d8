/*
 * Declares activity tracking in which activities are added one at a time, pending ones are read
 * for upload, and the uploaded ones are then marked by their Guid keys.
 */
using BusinessEntity.Interface;
using System;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface
{
    public interface IApplicationUsageDl
    {
        void AddActivity(IActivityMaster activityMaster);

        List<IActivityMaster> GetPendingUploadActivity();

        /// <summary>
        /// Meant to be called after the activities from GetPendingUploadActivity are sent, passing
        /// their keys.
        /// </summary>
        void MarkActivityUpload(List<Guid> uploadKeys);
    }
}
