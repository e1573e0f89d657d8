/*
 * Validates credit note rows by running the inherited sales validation unchanged. The only
 * addition is a log entry under this class's own logger before any exception from that validation
 * is rethrown.
 */
using System.Data;
using System.Reflection;
using log4net;
using PreProcessorUploader.Validator.Interface;
using BusinessEntity.Interface;
using Utility;

namespace PreProcessorUploader.Validator {
    public class CreditNotesValidator : SalesValidator {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, IEntityMetadata entityMetadata) {
            try {
                base.Validate(row, entityMetadata);
            } catch (System.Exception ex) {
                _logger.Error(($"Exception while validating the sales data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}"));
                throw;
            }
        }
    }
}
