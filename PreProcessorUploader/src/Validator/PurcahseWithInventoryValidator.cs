/*
 * Purchase-with-inventory rows are checked exactly as purchase rows are. Validate delegates to
 * PurchaseValidator.Validate and only adds a log entry tagged with this class before rethrowing
 * any failure.
 */
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator
{
    public class PurcahseWithInventoryValidator : PurchaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                // Exceptions from the base are logged there and then again here.
                base.Validate(row, entityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the sales data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
