/*
 * Provides a debit-note uploader that behaves exactly like
 * PurchaseWithInventoryPreProcessorUploader: its constructor hands the entity metadata to the
 * base, and nothing is overridden.
 */
using BusinessEntity.Interface;
using log4net;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.PreProcessorUploader
{
    public class DebitNotesWithInventoryPreProcessorUploader : PurchaseWithInventoryPreProcessorUploader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DebitNotesWithInventoryPreProcessorUploader(IEntityMetadata entityMetadata) : base(entityMetadata)
        {
        }
    }
}
