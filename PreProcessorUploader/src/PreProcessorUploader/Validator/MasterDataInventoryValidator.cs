/*
 * Checks one stock-item row: Name, StockGroup and Unit must each be non-blank after trimming. Each
 * blank field adds a line to the message text, and the row is marked Failed if any message was
 * added, otherwise NotStarted. No date, amount or licence check is made.
 */
using PreProcessorUploader.Validator;
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.PreProcessorUploader.Validator
{
    public class MasterDataInventoryValidator : BaseValidator
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                // A DBNull cell becomes an empty string here and so counts as blank.
                string itemName = row["Name"].ToString().Trim();
                string itemGroup = row["StockGroup"].ToString().Trim();
                string itemUnit = row["Unit"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(itemName))
                {
                    statusComments = statusComments + "Name is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(itemGroup))
                {
                    statusComments = statusComments + "StockGroup is not  null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(itemUnit))
                {
                    statusComments = statusComments + "Unit is not  null, empty or whitespace." + Environment.NewLine;
                }
                

                // Example: Name 'Bolt', StockGroup blank and Unit 'Nos' give one message and
                // Status Failed.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                // Any exception, such as one from a missing column, is logged and rethrown with
                // its original stack trace.
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
