using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Purchase rows go to upload as validated, as GSTR-2A purchase rows do; only the constructor is declared here.
    /// </summary>
    public class PurchasePreProcessorUploader : Gstr2APurchasePreProcessorUploader
    {
        public PurchasePreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
