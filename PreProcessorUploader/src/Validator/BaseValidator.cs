/*
 * Serves as the base for the row validators. Each subclass implements Validate, and
 * HasValidLicence lets a subclass reject a row whose date falls after the cutoff held in
 * validTill, logging the message it supplies when that happens.
 */
using BusinessEntity.Interface;
using log4net;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.Validator {
    public abstract class BaseValidator : IValidator {
		protected DateTime validTill = new DateTime(2035, 12, 31);
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public abstract void Validate(DataRow row, IEntityMetadata entityMetadata);

		/// <summary>
		/// Returns true for any moment up to validTill itself. Because validTill is midnight at the
		/// start of its day, any later time on that same day already returns false.
		/// </summary>
		public bool HasValidLicence(DateTime dateTime, string errorMesage) {
			try {
				if (dateTime > this.validTill) {
					_logger.Error(errorMesage);
					return false;
				}
				return true;
			} catch (System.Exception ex) {
				_logger.Error(($"Exception while checking licence is valid or not. Exception: {Utility.ExceptionUtility.GetExceptionDetail(ex)}"));
				throw;
			}
		}
	}
}
