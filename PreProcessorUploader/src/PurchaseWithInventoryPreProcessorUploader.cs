using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Reuses the purchase step unchanged; only the constructor is declared here.
    /// </summary>
    public class PurchaseWithInventoryPreProcessorUploader : PurchasePreProcessorUploader
    {
        public PurchaseWithInventoryPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
