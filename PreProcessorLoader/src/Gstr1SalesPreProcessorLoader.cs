/*
 * Replaces the sales loader's mandatory column list with nine header-level columns for GSTR-1
 * sales rows, and inherits everything else from the sales loader.
 */
using BusinessEntity.Interface;
using Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PreProcessorLoader
{
    public class Gstr1SalesPreProcessorLoader : SalesPreProcessorLoader
    {
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public Gstr1SalesPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first leaves exactly these nine names after every call, rather than
                // appending another copy.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() { 
                    "RowId",
                    "Voucher_Type",
                    "Invoice_Date",
                    "Invoice_Number",
                    "Receiver_Name",
                    "Customer_Name",
                    "Customer_GSTIN",
                    "Place_of_Supply",
                    "Narration"
                });
            }
            catch (Exception ex)
            {
                // Logs the failure in detail, then rethrows the same exception unchanged so the
                // caller still handles it.
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
