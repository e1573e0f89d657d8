using BusinessEntity.Interface;
using PreProcessorUploader.Interface;
using System.Data;

namespace PreProcessorUploader
{
    /// <summary>
    /// Pre-upload step for journal rows; each row already names its ledger and its debit or credit
    /// amount, so Process leaves the row unchanged.
    /// </summary>
    public class JournalByRowPreProcessorUploader : IPreProcessorUploader
    {
        public JournalByRowPreProcessorUploader(IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
        }

        public IEntityMetadata EntityMetadata { get; set; }

        public void Process(DataRow row)
        {
        }
    }
}
