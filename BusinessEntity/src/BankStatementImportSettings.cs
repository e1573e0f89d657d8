/*
 * Carries two import choices fixed at construction: whether to take all data, and a start
 * DateTime; the class itself does not make one depend on the other.
 */
using System;

namespace BusinessEntity
{
    public class BankStatementImportSettings
    {
        public BankStatementImportSettings(bool uploadAllData, DateTime fromDateTime)
        {
            UploadAllData = uploadAllData;
            FromDateTime = fromDateTime;
        }

        public bool UploadAllData { get; set; }

        public DateTime FromDateTime { get; set; }
    }
}
