/*
 * Extends the purchase loader for sheets with item lines: it requires inventory columns in
 * addition to the purchase ones and gathers more ledger names. Schema building and row loading
 * come unchanged from PurchasePreProcessorLoader. GetInputLedgers works on the InputDataTable
 * those steps prepare, and it also rereads the workbook to pick tax, expense and round-off ledgers
 * from the first two rows.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace PreProcessorLoader
{
    public class PurchaseWithInventoryPreProcessorLoader : PurchasePreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public PurchaseWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        /// <summary>
        /// Replaces the purchase list rather than extending it: the eight purchase names are
        /// repeated, and the item and ledger columns follow them.
        /// </summary>
        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps repeated calls from duplicating entries.
                MandatoryColumnNames.Clear();

                MandatoryColumnNames.AddRange(new List<String>
                    {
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
                        "Discount",
                        "Inventory_Amount"
                    });
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns ledgerNames based on business rules defined in the inputDataTable
        /// </summary> 
        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var duties_And_Taxes_Ledgers = new List<string>();
                var expenses_Income_Ledgers = new List<string>();
                var impact_On_Total_Ledgers = new List<string>();

                var purchaseLedgerList = new List<string>();
                var purchasePartyNameLedgerList = new List<string>();

                // The workbook is read a second time, here with false as the second argument, and
                // its first sheet is scanned column by column. When row 0 holds exactly "Expenses
                // / Income", "Duties and Taxes" or "Rounding Off", the cell below it in row 1 is
                // taken as a ledger name; a column with "Duties and Taxes" over X adds X to
                // TaxLedger. The match is exact and case-sensitive.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    var inputDataSet = ReadExcelData(EntityMetadata.FilePath, false);

                    if (inputDataSet != null && inputDataSet.Tables.Count > 0)
                    {
                        var inputDataTable = inputDataSet.Tables[0];

                        // With fewer than two rows, no file path or no sheet, the three lists stay
                        // empty, but they are still stored and replace any earlier entries.
                        if (inputDataTable != null && inputDataTable.Rows.Count >= 2)
                        {
                            for (var i = 0; i < inputDataTable.Columns.Count; i++)
                            {
                                if ("Expenses / Income".Equals(inputDataTable.Rows[0][i].ToString()))
                                {
                                    expenses_Income_Ledgers.Add(inputDataTable.Rows[1][i].ToString());
                                }
                                else if ("Duties and Taxes".Equals(inputDataTable.Rows[0][i].ToString()))
                                {
                                    duties_And_Taxes_Ledgers.Add(inputDataTable.Rows[1][i].ToString());
                                }
                                else if ("Rounding Off".Equals(inputDataTable.Rows[0][i].ToString()))
                                {
                                    impact_On_Total_Ledgers.Add(inputDataTable.Rows[1][i].ToString());
                                }
                            }
                        }
                    }
                }

                InputLedgers["TaxLedger"] = duties_And_Taxes_Ledgers;
                InputLedgers["ExpenseLedger"] = expenses_Income_Ledgers;
                InputLedgers["RoundOffLedger"] = impact_On_Total_Ledgers;

                // Both lists run parallel to the rows of InputDataTable, with one entry per row,
                // so their counts match and duplicates remain.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    purchaseLedgerList.Add(dataRow["Purchase_Ledger_Name"].ToString());
                    purchasePartyNameLedgerList.Add(dataRow["Supplier_Name"].ToString());
                }

                // PurchasePartyNameLedgers is filled here too, because the base GetInputLedgers is
                // not called.
                InputLedgers["PurchaseLedger"] = purchaseLedgerList;
                InputLedgers["PurchasePartyNameLedgers"] = purchasePartyNameLedgerList;

                return InputLedgers;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));

                throw;
            }
        }

    }
}
