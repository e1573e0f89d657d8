/*
 * Replaces the purchase loader's mandatory column list with nine header-level columns for GSTR-2A
 * purchase rows, and inherits all other behaviour from the purchase loader.
 */
using BusinessEntity.Interface;
using Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PreProcessorLoader
{
    public class Gstr2APurchasePreProcessorLoader : PurchasePreProcessorLoader
    {
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public Gstr2APurchasePreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first leaves exactly these nine names after each call. The supplier
                // name entry is kept verbatim, with its spaces and slash.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() {
                    "RowId",
                    "Voucher_Type",
                    "Invoice_Date",
                    "Invoice_Number",
                    "Trade/Legal name of the Supplier",
                    "Supplier_Name",
                    "Supplier_GSTIN",
                    "Place_of_Supply",
                    "Narration"
                });
            }
            catch (Exception ex)
            {
                // Logs the failure in detail, then rethrows the same exception unchanged.
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
