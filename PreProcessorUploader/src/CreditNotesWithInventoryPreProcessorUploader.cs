using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Reuses the sales-with-inventory step unchanged; only the constructor is declared here.
    /// </summary>
    public class CreditNotesWithInventoryPreProcessorUploader : SalesWithInventoryPreProcessorUploader
    {
        public CreditNotesWithInventoryPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
