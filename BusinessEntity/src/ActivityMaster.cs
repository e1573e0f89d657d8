/*
 * Plain data record for one counted activity, exposed through IActivityMaster: user and upload
 * Guids, activity id and name, a long count, a timestamp and an uploaded flag.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity
{
    public class ActivityMaster : IActivityMaster
    {
        public Guid UserKey { get; set; }
        public long ActivityId { get; set; }
        public Guid UploadId { get; set; }
        public string ActivityName { get; set; }
        public long Count { get; set; }
        public DateTime ActivityDateTime { get; set; }
        public bool Uploaded { get; set; }
    }
}
