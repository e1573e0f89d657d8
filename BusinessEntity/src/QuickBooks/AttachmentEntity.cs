/*
 * Plain data holder for one attachment's identifiers, file name, URLs and date, with no logic or
 * validation.
 */
using System;

namespace BusinessEntity.QuickBooks
{
    public class AttachmentEntity
    {
        public string TempDownloadUrl { get; set; }

        public string RelativeUrl { get; set; }

        public string FileName { get; set; }

        public string Id { get; set; }

        public string Type { get; set; }

        public DateTime AttachmentDate { get; set; }
    }
}
