using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Ledger master rows go to upload as validated, as inventory master rows do; only the constructor is declared here.
    /// </summary>
    public class MasterDataPreProcessorUploader : MasterDataInventoryPreProcessorUploader
    {
        public MasterDataPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
