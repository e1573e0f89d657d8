/*
 * Holds the metadata passed at construction, but its Process leaves each row unchanged, so an
 * inventory master row keeps every value it arrived with.
 */
using System.Data;

using PreProcessorUploader.Interface;

using log4net;

using BusinessEntity.Interface;
using System.Reflection;

namespace PreProcessorUploader {
    public class MasterDataInventoryPreProcessorUploader : IPreProcessorUploader {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MasterDataInventoryPreProcessorUploader(IEntityMetadata entityMetadata) {
            EntityMetadata = entityMetadata;
        }

        public IEntityMetadata EntityMetadata { get; set; }

        /// <summary>
        /// Returns at once without reading or writing any column, so no exception can come from
        /// here.
        /// </summary>
        public void Process(DataRow row) {

        }
    }
}
