/*
 * Extends the sales loader for invoices with item lines: it requires buyer, consignee and
 * inventory columns in addition to the sales ones, and gathers more ledger names. Schema building
 * and row loading come from SalesPreProcessorLoader, so GetInputLedgers reads the InputDataTable
 * those steps prepare. It also rereads the workbook to take tax, expense and round-off ledger
 * names from the first two rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BusinessEntity.Interface;
using log4net;
using Utility;

namespace PreProcessorLoader
{
    /// <summary>
    /// Overrides only the column list and the ledger collection.
    /// </summary>
    public class SalesWithInventoryPreProcessorLoader : SalesPreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public SalesWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {
        }

        /// <summary>
        /// Replaces the sales list instead of extending it, repeating the base names alongside the
        /// added buyer, consignee, ledger and item columns.
        /// </summary>
        public override void SetMandatoryColumns()
        {
            try
            {
                // Cleared first so repeated calls do not duplicate entries.
                MandatoryColumnNames.Clear();

                MandatoryColumnNames.AddRange(new List<String>
                            {
                                "RowId",
                                "Voucher_Type",
                                "Gst_Registration_Type",
                                "Invoice_Date",
                                "Invoice_Number",
                                "Customer_Name",
                                "Customer_GSTIN",
                                "Place_of_Supply",
                                "Buyer_Name",
                                "Buyer_Address1",
                                "Buyer_Address2",
                                "Consignee_Address",
                                "Consignee_GSTIN",
                                "Narration",
                                "Sales_Ledger_Name",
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

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                var duties_And_Taxes_Ledgers = new List<string>();
                var expenses_Income_Ledgers = new List<string>();
                var impact_On_Total_Ledgers = new List<string>();

                var salesLedgerList = new List<string>();
                var salesPartyNameLedgerList = new List<string>();

                // Rereads the workbook with false as the second argument and scans the first sheet
                // by column. An exact, case-sensitive match of "Expenses / Income", "Duties and
                // Taxes" or "Rounding Off" in row 0 takes the row 1 cell of that column as a
                // ledger name; for example, "Rounding Off" over X adds X to RoundOffLedger.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    var inputDataSet = ReadExcelData(EntityMetadata.FilePath, false);

                    if (inputDataSet != null && inputDataSet.Tables.Count > 0)
                    {
                        var inputDataTable = inputDataSet.Tables[0];

                        // With fewer than two rows, no path or no sheet, the three lists stay
                        // empty; they are still stored and replace earlier entries.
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

                // One entry per row of InputDataTable goes into each list, so SalesLedger and
                // SalesPartyNameLedgers line up by index and keep duplicates.
                foreach (DataRow dataRow in InputDataTable.Rows)
                {
                    salesLedgerList.Add(dataRow["Sales_Ledger_Name"].ToString());
                    salesPartyNameLedgerList.Add(dataRow["Customer_Name"].ToString());
                }

                InputLedgers["SalesLedger"] = salesLedgerList;
                // Set here as well because the base GetInputLedgers is not called from this
                // override.
                InputLedgers["SalesPartyNameLedgers"] = salesPartyNameLedgerList;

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
