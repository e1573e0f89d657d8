using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Sales rows go to upload as validated, as GSTR-1 sales rows do; only the constructor is declared here.
    /// </summary>
    public class SalesPreProcessorUploader : Gstr1SalesPreProcessorUploader
    {
        public SalesPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
