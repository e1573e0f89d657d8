using BusinessEntity.Interface;

namespace PreProcessorUploader
{
    /// <summary>
    /// Reuses the sales step unchanged; only the constructor is declared here.
    /// </summary>
    public class CreditNotesPreProcessorUploader : SalesPreProcessorUploader
    {
        public CreditNotesPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
