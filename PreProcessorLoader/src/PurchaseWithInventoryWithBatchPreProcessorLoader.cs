/*
 * Sets the mandatory columns for purchase rows with inventory and batch details, and gathers the
 * ledger names a purchase import needs. GetInputLedgers reads the first sheet of the workbook
 * again to find tax, expense and round-off ledger names from its top two rows. It then takes the
 * purchase ledger and supplier name from each row of InputDataTable, which must already be loaded.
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
    public class PurchaseWithInventoryWithBatchPreProcessorLoader : PurchasePreProcessorLoader
    {
        /// <summary>
        /// Static logger named after this class and shared by every instance.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public PurchaseWithInventoryWithBatchPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps exactly these 19 names after every call.
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>() { 
                    "RowId",
                    "Voucher_Type",
                    "Invoice_Date",
                    "Invoice_Number",
                    "Supplier_Name",
                    "Supplier_GSTIN",
                    "Place_of_Supply",
                    "Narration",
                    "Purchase_Ledger_Name",
                    "Inventory_Name",
                    "HSN_Code",
                    "Inventory_Qty",
                    "Inventory_Rate",
                    "Inventory_UOM",
                    "Mfg_Date",
                    "Expiry_Date",
                    "Batch_Number",
                    "Godown_Name",
                    "Inventory_Amount"
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while calling SetMandatoryColumns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                List<string> taxLedgerList = new List<string>();
                List<string> expenseLedgerList = new List<string>();
                List<string> roundOffLedgerList = new List<string>();

                // Without metadata or a file path, the three lists stay empty, but their keys are
                // still written below and replace any earlier entries.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    var expenseDataSet = ReadExcelData(EntityMetadata.FilePath, false);
                    if (expenseDataSet != null && expenseDataSet.Tables.Count > 0)
                    {
                        var expenseDataTable = expenseDataSet.Tables[0];
                        // At least two rows are needed: row 0 holds a category label and row 1, in
                        // the same column, holds the ledger name. Example: if a column reads
                        // "Duties and Taxes" above "Output Tax", TaxLedger gets "Output Tax".
                        // Other labels are ignored, and the label match is exact and
                        // case-sensitive.
                        if (expenseDataTable != null && expenseDataTable.Rows.Count >= 2)
                        {
                            for (var columnCounter = 0; columnCounter < expenseDataTable.Columns.Count; columnCounter++)
                            {
                                if ("Expenses / Income".Equals(expenseDataTable.Rows[0][columnCounter].ToString()))
                                {
                                    expenseLedgerList.Add(expenseDataTable.Rows[1][columnCounter].ToString());
                                }
                                else if ("Duties and Taxes".Equals(expenseDataTable.Rows[0][columnCounter].ToString()))
                                {
                                    taxLedgerList.Add(expenseDataTable.Rows[1][columnCounter].ToString());
                                }
                                else if ("Rounding Off".Equals(expenseDataTable.Rows[0][columnCounter].ToString()))
                                {

                                    roundOffLedgerList.Add(expenseDataTable.Rows[1][columnCounter].ToString());
                                }
                            }
                        }
                    }
                }

                InputLedgers["TaxLedger"] = taxLedgerList;
                InputLedgers["ExpenseLedger"] = expenseLedgerList;
                InputLedgers["RoundOffLedger"] = roundOffLedgerList;


                // One entry per InputDataTable row in row order, with blanks and duplicates kept.
                // If the table lacks Purchase_Ledger_Name or Supplier_Name, the lookup throws.
                List<string> purchaseLedgerList = new List<string>();
                List<string> purchasePartyNameList = new List<string>();
                foreach (DataRow inputDataRow in InputDataTable.Rows)
                {
                    purchaseLedgerList.Add(inputDataRow["Purchase_Ledger_Name"].ToString());
                    purchasePartyNameList.Add(inputDataRow["Supplier_Name"].ToString());
                }
                InputLedgers["PurchaseLedger"] = purchaseLedgerList;
                InputLedgers["PurchasePartyNameLedgers"] = purchasePartyNameList;

                return InputLedgers;
            }
            catch (Exception ex)
            {
                // Logs the failure with full detail, then rethrows the original exception.
                _logger.Error($"Exception while getting input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
