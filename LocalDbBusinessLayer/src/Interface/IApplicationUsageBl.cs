/*
 * Contract for activity records: add one activity, fetch those pending upload, and mark uploaded
 * ones by their Guid keys.
 */
using System;
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface IApplicationUsageBl
    {
        List<IActivityMaster> GetPendingUploadActivity();
        void MarkActivityUpload(List<Guid> uploadKeys);
        void AddActivity(IActivityMaster activityMaster);
    }
}
