using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// The loader has already turned each column pair into ledger rows, so the journal-by-row step serves unchanged; only the constructor is declared here.
    /// </summary>
    public class JournalByColumnPreProcessorUploader : JournalByRowPreProcessorUploader
    {
        public JournalByColumnPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
