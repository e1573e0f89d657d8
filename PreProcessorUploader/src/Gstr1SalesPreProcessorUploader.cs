/*
 * Holds the metadata passed at construction, but its Process leaves each row unchanged, so a sales
 * row keeps every value it arrived with.
 */
using System.Data;

using Utility;

using log4net;

using PreProcessorUploader.Interface;

using BusinessEntity.Interface;
using System.Reflection;

namespace PreProcessorUploader {
    public class Gstr1SalesPreProcessorUploader : IPreProcessorUploader {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Gstr1SalesPreProcessorUploader(IEntityMetadata entityMetadata) {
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
