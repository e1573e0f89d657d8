/*
 * Holds four master-data row validators that share one pattern. Each reads named columns and
 * appends a line to a message text for each required column that is blank after trimming. It then
 * writes the text to StatusComments and NotStarted or Failed to Status. The four differ only in
 * which parent column they require. None of them checks dates, amounts or the licence, and each
 * logs and rethrows any exception, for example one from a column the table lacks.
 */
using PreProcessorUploader.Validator;
using log4net;
using System;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorUploader.PreProcessorUploader.Validator
{
    /// <summary>
    /// Requires Name and Zoho_Parent to be non-blank.
    /// </summary>
    public class ZohoMasterDataValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                // ToString on a DBNull cell returns an empty string, so null and blank cells are
                // treated alike.
                string childLedgerName = row["Name"].ToString().Trim();
                string aliasName = row["Zoho_Parent"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(childLedgerName))
                {
                    statusComments = statusComments + "Name is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(aliasName))
                {
                    statusComments = statusComments + "Zoho_Parent is null, empty or whitespace." + Environment.NewLine;
                }
                

                // Example: Name 'Cash' with Zoho_Parent blank gives one message and Failed; with
                // both filled, the comment is empty and Status is NotStarted.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }

    /// <summary>
    /// Same checks as ZohoMasterDataValidator, but against the Parent column.
    /// </summary>
    public class MasterDataValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                string childLedgerName = row["Name"].ToString().Trim();
                string aliasName = row["Parent"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(childLedgerName))
                {
                    statusComments = statusComments + "Name is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(aliasName))
                {
                    statusComments = statusComments + "Parent is null, empty or whitespace." + Environment.NewLine;
                }
                

                // Status is decided solely by whether any message was appended above.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }

    /// <summary>
    /// Requires Name and Tally_Parent_Name. Zoho_Parent_Name is read, so the column must exist, but
    /// its value is not checked, so a blank one still passes.
    /// </summary>
    public class ZohoToTallyMasterDataValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                string name = row["Name"].ToString().Trim();
                string tallyParent = row["Tally_Parent_Name"].ToString().Trim();
                string zohoParent = row["Zoho_Parent_Name"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(name))
                {
                    statusComments = statusComments + "Name is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(tallyParent))
                {
                    statusComments = statusComments + "Tally Parent is null, empty or whitespace." + Environment.NewLine;
                }
                

                // Example: Name 'Sales', Tally_Parent_Name 'Income' and Zoho_Parent_Name blank
                // yield NotStarted.
                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }

    /// <summary>
    /// Mirrors ZohoToTallyMasterDataValidator, with Qb_Parent_Name as the column that must exist
    /// but whose value is not checked.
    /// </summary>
    public class QbToTallyMasterDataValidator : BaseValidator
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Validate(DataRow row, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            try
            {
                string statusComments = string.Empty;

                string name = row["Name"].ToString().Trim();
                string tallyParent = row["Tally_Parent_Name"].ToString().Trim();
                string qbParent = row["Qb_Parent_Name"].ToString().Trim();

                if (string.IsNullOrWhiteSpace(name))
                {
                    statusComments = statusComments + "Name is null, empty or whitespace." + Environment.NewLine;
                }
                if (string.IsNullOrWhiteSpace(tallyParent))
                {
                    statusComments = statusComments + "Tally Parent is null, empty or whitespace." + Environment.NewLine;
                }
                

                string status = string.IsNullOrWhiteSpace(statusComments) ? "NotStarted" : "Failed";

                row["StatusComments"] = statusComments;
                row["Status"] = status;
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace after the error is logged.
                _logger.Error("Exception while validating the cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
