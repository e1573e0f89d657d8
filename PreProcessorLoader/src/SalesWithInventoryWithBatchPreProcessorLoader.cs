/*
 * A sales-with-inventory loader variant whose required columns add batch fields: Mfg_Date,
 * Expiry_Date, Batch_Number and Godown_Name. Schema creation and row reading are inherited.
 * GetInputLedgers combines two sources. It re-reads the workbook and scans the first two rows of
 * its first sheet as label/value pairs to find tax, expense and round-off ledger names. It then
 * takes a sales ledger and a customer name from each row of InputDataTable.
 */
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
namespace PreProcessorLoader
{
    public class SalesWithInventoryWithBatchPreProcessorLoader : SalesPreProcessorLoader
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SalesWithInventoryWithBatchPreProcessorLoader(IEntityMetadata entityMetadata, Dictionary<string, List<string>> inputLedgers)
            : base(entityMetadata, inputLedgers)
        {

        }


        /// <summary>
        /// Replaces the inherited required-column list with the batch-aware set, clearing first so
        /// repeated calls do not duplicate names.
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
                    "Mfg_Date",
                    "Expiry_Date",
                    "Batch_Number",
                    "Godown_Name",
                    "Discount",
                    "Inventory_Amount"
             }); ;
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

                // Without metadata or with a blank path, the workbook scan is skipped and the tax,
                // expense and round-off lists stay empty.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.FilePath))
                {
                    DataSet ds = ReadExcelData(EntityMetadata.FilePath, false);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        DataTable dataTable = ds.Tables[0];
                        // Fewer than two rows leaves no label/value pair to read, so the three
                        // lists stay empty but are still stored below.
                        if (dataTable != null && dataTable.Rows.Count >= 2)
                        {
                            for (int col = 0; col < dataTable.Columns.Count; col++)
                            {
                                // Row 0 holds a label and row 1 the ledger name under it. For
                                // example, if column 4 reads Duties and Taxes in row 0, then row
                                // 1's column 4 text joins the tax list. Labels must match exactly,
                                // case included, and a label repeated in several columns adds one
                                // entry per column.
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

                // These three keys are always written, replacing any earlier lists, even when the
                // scan found nothing.
                InputLedgers["TaxLedger"] = taxLedgerName;
                InputLedgers["ExpenseLedger"] = expenseLedgerName;
                InputLedgers["RoundOffLedger"] = roundOffLedgerName;

                // Per-row names come from InputDataTable, which must already be loaded. The two
                // lists are parallel, one entry per row, with blanks and repeats included.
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
