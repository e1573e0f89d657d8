using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Journal rows already carry their ledgers and amounts, so the journal-by-row step serves
    /// unchanged; only the constructor is declared here.
    /// </summary>
    public class JournalByColumnPreProcessorUploader : JournalByRowPreProcessorUploader
    {
        public JournalByColumnPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
