/*
 * Defines the mandatory columns for debit notes with inventory, then adjusts the inherited
 * purchase-with-inventory table schema so the debit note date column is typed as a date. The base
 * loader builds the schema first, and CreateTableSchema then changes it in place before returning
 * it.
 */
using BusinessEntity.Interface;
using Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace PreProcessorLoader
{
    public class DebitNotesWithInventoryPreProcessorLoader : PurchaseWithInventoryPreProcessorLoader
    {
        /// <summary>
        /// Logger named after this class. It is used only to record a failure just before the
        /// exception is rethrown.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public DebitNotesWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps the list at exactly these 24 names, with no second copy,
                // however many times this method runs.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() { 
                    "RowId",
                    "Voucher_Type",
                    "DN_Date",
                    "DN_Number",
                    "Original_Invoice_Date",
                    "Original_Invoice_Number",
                    "Order_Number",
                    "Reference_Number",
                    "Nature_of_Return",
                    "Supplier_Name",
                    "Supplier_GSTIN",
                    "Place_of_Supply",
                    "Seller_Name",
                    "Seller_Address1",
                    "Seller_Address2",
                    "Narration",
                    "Purchase_Ledger_Name",
                    "Inventory_Name",
                    "HSN_Code",
                    "Inventory_Qty",
                    "Inventory_Rate",
                    "Inventory_UOM",
                    "Discount",
                    "Inventory_Amount"
                });
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace, so callers
                // still see the real failure after it is logged.
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            var tableSchema = base.CreateTableSchema();

            // The column is retyped only when the inherited schema has it; otherwise the schema
            // comes back unchanged. Values stored in DN_Date later must convert to DateTime.
            if (tableSchema.Columns.Contains("DN_Date"))
            {
                tableSchema.Columns["DN_Date"].DataType = typeof(DateTime);
            }

            return tableSchema;
        }
    }
}
