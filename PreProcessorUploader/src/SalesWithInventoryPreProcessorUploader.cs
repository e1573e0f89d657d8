using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Reuses the sales step unchanged; only the constructor is declared here.
    /// </summary>
    public class SalesWithInventoryPreProcessorUploader : SalesPreProcessorUploader
    {
        public SalesWithInventoryPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
