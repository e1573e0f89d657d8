/*
 * Configures the sales-with-inventory import. It replaces the inherited mandatory column list with
 * the 22 columns such a sheet must carry, and it collects ledger names for later lookup.
 * GetInputLedgers draws on two sources. The first is a fresh read of the Excel file at
 * EntityMetadata.FilePath, whose first two rows pair a ledger group with a ledger name. The second
 * is InputDataTable, which must already be filled before the method is called. Both methods log
 * any exception and rethrow it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BusinessEntity.Interface;
using log4net;
using Utility;

namespace PreProcessorLoader.ECommerce
{
    public class SalesWithInventoryPreProcessorLoader : SalesPreProcessorLoader
    {
        #region Private Variables

        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor

        public SalesWithInventoryPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers) : base(entityMetadata, inputLedgers)
        {
        }

        #endregion

        #region Public Methods

        public override void SetMandatoryColumns()
        {
            try
            {
                // Clearing first keeps repeated calls from stacking duplicate names onto whatever
                // the base class or an earlier call left in the list.
                MandatoryColumnNames.Clear();

                MandatoryColumnNames.AddRange(new List<string>
                {
                    "RowId",
                    "Voucher_Type",
                    "Invoice_Date",
                    "Invoice_Number",
                    "Order_Date",
                    "Order_Number",
                    "Reference_Number",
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
                    "Inventory_Amount",
                }
                );
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while calling SetMandatoryColumns. Exception: " +
                    ExceptionUtility.GetExceptionDetail(exp)
                    );
                // The bare throw rethrows after logging and keeps the original stack trace for the
                // caller.
                throw;
            }
        }

        public override Dictionary<string, List<string>> GetInputLedgers()
        {
            try
            {
                List<string> taxLedger = new List<string>();
                List<string> expenseLedger = new List<string>();
                List<string> roundOffLedger = new List<string>();
                List<string> salesLedger = new List<string>();
                List<string> customerNameLedgers = new List<string>();

                // Without metadata or a file path, the Excel step is skipped; the tax, expense and
                // round-off lists then stay empty but are still stored below.
                if (EntityMetadata != null
                    && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    System.Data.DataSet exceldata = ReadExcelData(EntityMetadata.FilePath, false);

                    if (exceldata != null
                        && exceldata.Tables.Count > 0)
                    {
                        DataTable inputExcelLedgerDataTable = exceldata.Tables[0];

                        // At least two rows are needed because row 0 holds the group label and row
                        // 1 holds the ledger name in the same column.
                        if (inputExcelLedgerDataTable != null
                            && inputExcelLedgerDataTable.Rows.Count >= 2)
                        {
                            // Each column is read as a label/name pair: if a column has "Duties
                            // and Taxes" in row 0 and "Output CGST" in row 1, then "Output CGST"
                            // goes to the tax list. Columns with any other label in row 0 are
                            // ignored.
                            for (int i = 0; i < inputExcelLedgerDataTable.Columns.Count; i++)
                            {
                                if ("Expenses / Income".Equals(inputExcelLedgerDataTable.Rows[0][i].ToString()))
                                {
                                    expenseLedger.Add(inputExcelLedgerDataTable.Rows[1][i].ToString());
                                }
                                else if ("Duties and Taxes".Equals(inputExcelLedgerDataTable.Rows[0][i].ToString()))
                                {
                                    taxLedger.Add(inputExcelLedgerDataTable.Rows[1][i].ToString());
                                }
                                else if ("Rounding Off".Equals(inputExcelLedgerDataTable.Rows[0][i].ToString()))
                                {
                                    roundOffLedger.Add(inputExcelLedgerDataTable.Rows[1][i].ToString());
                                }
                            }
                        }
                    }
                }

                // The indexer replaces any list already stored under these keys rather than
                // merging with it.
                InputLedgers["TaxLedger"] = taxLedger;
                InputLedgers["ExpenseLedger"] = expenseLedger;
                InputLedgers["RoundOffLedger"] = roundOffLedger;

                // One entry is added per data row with no de-duplication, so a ledger used on ten
                // rows appears ten times. A DBNull cell becomes an empty string. A missing column
                // throws after the three Excel lists are already stored.
                foreach (DataRow row in InputDataTable.Rows)
                {
                    salesLedger.Add(row["Sales_Ledger_Name"].ToString());
                    customerNameLedgers.Add(row["Customer_Name"].ToString());
                }
                InputLedgers["SalesLedger"] = salesLedger;
                InputLedgers["SalesPartyNameLedgers"] = customerNameLedgers;

                // The caller gets the InputLedgers property value itself, not a copy.
                return InputLedgers;
            }
            catch (Exception exp)
            {
                _logger.Error(
                    "Exception while getting input ledgers. Exception: " +
                    ExceptionUtility.GetExceptionDetail(exp)
                    );
                throw;
            }
        }

        #endregion
    }
}
