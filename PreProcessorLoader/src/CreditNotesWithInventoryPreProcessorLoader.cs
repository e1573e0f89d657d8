/*
 * Adapts the sales-with-inventory loader to credit notes by replacing the mandatory column list
 * with credit-note headers. After the parent builds the schema, it also forces CN_Date to
 * DateTime, and every other step is inherited.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Utility;

namespace PreProcessorLoader
{
    public class CreditNotesWithInventoryPreProcessorLoader : SalesWithInventoryPreProcessorLoader
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CreditNotesWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                MandatoryColumnNames.Clear();
                // The order matters because ValidateInput compares names position by position.
                MandatoryColumnNames.AddRange(new List<string>()
                {
                    "RowId","Voucher_Type","CN_Date","CN_Number","Original_Invoice_Date","Original_Invoice_Number", "Order_Number","Reference_Number",
                    "Nature_of_Return","Customer_Name","Customer_GSTIN","Place_of_Supply","Buyer_Name","Buyer_Address1","Buyer_Address2","Narration",
                    "Sales_Ledger_Name","Inventory_Name","HSN_Code","Inventory_Qty","Inventory_Rate","Inventory_UOM","Discount","Inventory_Amount"
                });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override DataTable CreateTableSchema()
        {
            DataTable result = base.CreateTableSchema();
            if (result.Columns.Contains("CN_Date"))
            {
                // DataColumn allows a type change only while the column holds no data, so this
                // depends on the parent returning an empty table. A schema without CN_Date is
                // returned unchanged.
                result.Columns["CN_Date"].DataType = typeof(DateTime);
            }
            return result;
        }
    }
}
