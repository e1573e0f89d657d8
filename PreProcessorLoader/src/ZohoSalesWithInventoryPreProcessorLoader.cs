/*
 * A sales-with-inventory loader variant that keeps the inherited schema and row reading, and
 * overrides the required columns and the ledger lookup. The required list covers voucher,
 * customer, buyer and inventory fields without batch or godown columns. GetInputLedgers first
 * re-reads the workbook's first sheet and treats its first two rows as label and value, picking
 * out tax, expense and round-off ledgers. It then adds a sales ledger and a customer name for each
 * row of InputDataTable.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
namespace PreProcessorLoader
{
    public class ZohoSalesWithInventoryPreProcessorLoader : SalesPreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Passes the metadata and ledger dictionary to the sales base loader unchanged.
        /// </summary>
        public ZohoSalesWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        /// <summary>
        /// Clears before adding, so the required list always ends up as exactly these names.
        /// </summary>
        public override void SetMandatoryColumns()
        {

            try
            {
                MandatoryColumnNames.Clear();
                MandatoryColumnNames.AddRange(new List<string>
                {


                    "RowId",
                    "Voucher_Type",
                    "Invoice_Date",
                    "Invoice_Number",
                    "Customer_Name",
                    "Customer_GSTIN",
                    "Place_of_Supply",
                    "Buyer_Name",
                    "Buyer_Address1",
                    "Buyer_Address2",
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
                _logger.Error("Exception while calling SetMandatoryColumns. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {

            try
            {
                List<string> taxLedgerName = new List<string>();
                List<string> expenseLedgerName = new List<string>();
                List<string> roundOffLedgerName = new List<string>();
                List<string> salesLedgerName = new List<string>();
                List<string> salesPartyNameLedgerName = new List<string>();

                // The file scan needs metadata and a non-blank path. Otherwise the three scanned
                // lists remain empty.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    DataSet ds = ReadExcelData(EntityMetadata.FilePath, false);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        DataTable dataTable = ds.Tables[0];
                        // At least two rows are needed, one of labels and one of ledger names,
                        // before any column is examined.
                        if (dataTable != null && dataTable.Rows.Count >= 2)
                        {
                            for (int col = 0; col < dataTable.Columns.Count; col++)
                            {
                                // Each column's row-0 text is compared exactly, case-sensitive,
                                // with three labels. On a match, that column's row-1 text is added
                                // to the list for that label. A column matching none is ignored.
                                if ("Expenses / Income".Equals(dataTable.Rows[0][col].ToString()))
                                {
                                    expenseLedgerName.Add(dataTable.Rows[1][col].ToString());

                                }
                                else if ("Duties and Taxes".Equals(dataTable.Rows[0][col].ToString()))
                                {
                                    taxLedgerName.Add(dataTable.Rows[1][col].ToString());
                                }
                                else if ("Rounding Off".Equals(dataTable.Rows[0][col].ToString()))
                                {
                                    roundOffLedgerName.Add(dataTable.Rows[1][col].ToString());
                                }

                            }
                        }
                    }
                }

                // Written unconditionally, so empty lists replace whatever these keys held before.
                InputLedgers["TaxLedger"] = taxLedgerName;
                InputLedgers["ExpenseLedger"] = expenseLedgerName;
                InputLedgers["RoundOffLedger"] = roundOffLedgerName;

                // Reads every row of InputDataTable. A row lacking Sales_Ledger_Name or
                // Customer_Name throws, and the exception is logged and rethrown.
                foreach (DataRow dr in InputDataTable.Rows)
                {
                    salesLedgerName.Add(dr["Sales_Ledger_Name"].ToString());
                    salesPartyNameLedgerName.Add(dr["Customer_Name"].ToString());

                }

                InputLedgers["SalesLedger"] = salesLedgerName;
                InputLedgers["SalesPartyNameLedgers"] = salesPartyNameLedgerName;



                return InputLedgers;

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting input ledgers. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }

        }
    }
}
