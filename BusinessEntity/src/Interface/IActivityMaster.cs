/*
 * Declares a user's activity record: an id, a time, a name and a count, plus an upload id and an
 * uploaded flag.
 */
using System;

namespace BusinessEntity.Interface
{
    public interface IActivityMaster
    {
        Guid UserKey { get; set; }
        long ActivityId { get; set; }
        DateTime ActivityDateTime { get; set; }
        string ActivityName { get; set; }
        long Count { get; set; }
        Guid UploadId { get; set; }
        bool Uploaded { get; set; }
    }
}
