using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Reuses the purchase step unchanged; only the constructor is declared here.
    /// </summary>
    public class DebitNotesPreProcessorUploader : PurchasePreProcessorUploader
    {
        public DebitNotesPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
