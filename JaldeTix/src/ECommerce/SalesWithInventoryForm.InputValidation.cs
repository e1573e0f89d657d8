/*
 * Checks a sales-with-inventory sheet shown in a Syncfusion spreadsheet grid and marks problems on
 * the sheet itself. ValidateInputDataAndSetError finds the required header columns in row 1 and
 * stores their positions in shared index fields. It then walks the data rows and attaches a cell
 * comment and a redraw to each bad cell, then calls ValidationInputLedgers. That method reads the
 * same index fields, so it must run only after the header scan, and it relies on the loader that
 * SetPreProcessors creates. Problems do not stop the checks: every failing check marks its cell
 * and adds to the invalid-* list fields, and the methods report a single true or false at the end.
 */
#region Namespace

using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BusinessEntity;
using BusinessLayer;

using Syncfusion.Data;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;

using log4net;
using Utility;
using ZohoBusinessLayer;
using DateTime = System.DateTime;
using Rectangle = System.Drawing.Rectangle;
using StockItem = BusinessEntity.StockItem;
using PreProcessorLoader;
using PreProcessorLoader.ECommerce;
using PreProcessorUploader.Validator.ECommerce;

#endregion Namespace

namespace JaldeTix.ECommerce
{
	public partial class SalesWithInventoryForm : Form
	{
		#region Validate

		#region Validate input data and set error

		/// <summary>
		/// Returns false with errorMessage set when the sheet is too short or a required header is
		/// missing; otherwise it checks every data row and returns false if any cell or ledger
		/// check failed. On row failures errorMessage ends up holding the shared "Verification
		/// process is failed" text, whichever check set it last.
		/// </summary>
		private bool ValidateInputDataAndSetError(out string errorMessage)
		{
			try
			{
				// status only ever goes from true to false, and the checks keep running after a
				// failure, so one pass marks every bad cell instead of stopping at the first.
				var status = true;
				errorMessage = string.Empty;

				// The indices are reset before the scan so that a header missing from this sheet
				// is reported instead of reusing a position found on an earlier run.
				customerNameColumnIndex = -1;
				customerGstInColumnIndex = -1;
				statusColumnIndex = -1;
				statusCommentsColumnIndex = -1;
				salesLedgerNameColumnIndex = -1;
				totalColumnIndex = -1;
				inventoryAmountColumnIndex = -1;
				roundOffColumnIndex = -1;
				invoiceDateColumnIndex = -1;
				invoiceNumberColumnIndex = -1;
				orderDateColumnIndex = -1;
				orderNumberColumnIndex = -1;
				narrationColumnIndex = -1;
				inventoryQtyColumnIndex = -1;
				inventoryRateColumnIndex = -1;
				discountColumnIndex = -1;
				inventoryNameColumnIndex = -1;
				inventoryUnitOfMeasurementColumnIndex = -1;
				salesChildVoucherTypeColumnIndex = -1;
				hsnCodeColumnIndex = -1;

				// The grid must have at least actualDataStartRow - 1 rows before any header lookup
				// is attempted.
				if ((salesWithInventorySpreadSheet.ActiveGrid).RowCount < actualDataStartRow - 1)
				{
					errorMessage = "Sales sheet is invalid and has does not have column values.";
					return false;
				}

				// With an empty used range there is nothing to check, and the method returns true.
				if(salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
				{
					return status;
				}
				// The width of the first used row sets how many header cells are scanned and how
				// wide the blank-row test below is.
				var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
				for (var column = 0; column < columnCount; column++)
				{
					// Header text must match exactly, including case. Rows[1].Columns is indexed
					// from zero here, but Range and InvalidateCell take 1-based columns, so column
					// + 1 is stored. If a header appears twice, the later column wins.
					if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						customerNameColumnIndex = column + 1;
					}
					else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						customerGstInColumnIndex = column + 1;
					}
					else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						placeOfSupplyColumnIndex = column + 1;
					}
					else if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						salesLedgerNameColumnIndex = column + 1;
					}
					else if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						statusColumnIndex = column + 1;
					}
					else if ("StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						statusCommentsColumnIndex = column + 1;
					}
					else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						// roundOffColumnIndex gets the 1-based index of the column just left of
						// Total. For example, a Total header at zero-based position 7 gives
						// totalColumnIndex 8 and roundOffColumnIndex 7.
						totalColumnIndex = column + 1;
						roundOffColumnIndex = column;
					}
					else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						inventoryAmountColumnIndex = column + 1;
					}
					else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						inventoryRateColumnIndex = column + 1;
					}
					else if("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						inventoryQtyColumnIndex = column + 1;
					}
					else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						discountColumnIndex = column + 1;
					}
					else if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						invoiceDateColumnIndex = column + 1;
					}
					else if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						invoiceNumberColumnIndex = column + 1;
					}
					else if ("Order_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						orderDateColumnIndex = column + 1;
					}
					else if("Order_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						orderNumberColumnIndex = column + 1;
					}
					else if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						narrationColumnIndex = column + 1;
					} 
					else if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						inventoryNameColumnIndex = column + 1;
					}
					else if("HSN_Code".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						hsnCodeColumnIndex = column + 1;
					}
					else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						inventoryUnitOfMeasurementColumnIndex = column + 1;
					}
					else if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
					{
						salesChildVoucherTypeColumnIndex = column + 1;
					}
				}
				
				// Required headers are checked in this fixed order, and only the first missing one
				// is reported. Customer_GSTIN and Place_of_Supply are located above but not
				// required here.
				if (customerNameColumnIndex == -1)
				{
					errorMessage = "Customer_Name column does not exists.";
					return false;
				}
				if (salesLedgerNameColumnIndex == -1)
				{
					errorMessage = "Sales_Ledger_Name column does not exists.";
					return false;
				}
				if (statusColumnIndex == -1)
				{
					errorMessage = "Status column does not exists.";
					return false;
				}
				if (statusCommentsColumnIndex == -1)
				{
					errorMessage = "StatusComments column does not exists.";
					return false;
				}
				if (totalColumnIndex == -1)
				{
					errorMessage = "Total column does not exists.";
					return false;
				}
				if (inventoryAmountColumnIndex == -1)
				{
					errorMessage = "Inventory_Amount column does not exists.";
					return false;
				}
				if (inventoryQtyColumnIndex == -1)
				{
					errorMessage = "Inventory_Qty column does not exists.";
					return false;
				}
				if (inventoryRateColumnIndex == -1)
				{
					errorMessage = "Inventory_Rate column does not exists.";
					return false;
				}
				if (discountColumnIndex == -1)
				{
					errorMessage = "Discount column does not exists";
					return false;
				}
				if (roundOffColumnIndex == -1)
				{
					errorMessage = "RoundOff column does not exists.";
					return false;
				}
				if (invoiceDateColumnIndex == -1)
				{
					errorMessage = "Invoice_Date column does not exists.";
					return false;
				}
				if (invoiceNumberColumnIndex == -1)
				{
					errorMessage = "Invoice_Number column does not exists";
					return false;
				}
				if (orderDateColumnIndex == -1)
				{
					errorMessage = "Order_Date column does not exists.";
					return false;
				}
				if (orderNumberColumnIndex == -1)
				{
					errorMessage = "Order_Number column does not exists";
					return false;
				}
				if (narrationColumnIndex == -1)
				{
					errorMessage = "Narration column does not exists.";
					return false;
				}
				if (inventoryNameColumnIndex == -1)
				{
					errorMessage = "Inventory_Name column does not exists.";
					return false;
				}
				if (hsnCodeColumnIndex == -1)
				{
					errorMessage = "HSN_Code column does not exists.";
					return false;
				}
				if (inventoryUnitOfMeasurementColumnIndex == -1)
				{
					errorMessage = "Inventory_UOM column does not exists.";
					return false;
				}
				if (salesChildVoucherTypeColumnIndex == -1)
				{
					errorMessage = "Voucher_Type column does not exists.";
					return false;
				}

				// The row loop runs from actualDataStartRow to RowCount inclusive, using the same
				// 1-based row numbers as Range.
				var rowCount = (salesWithInventorySpreadSheet.ActiveGrid).RowCount;
				for (var row = actualDataStartRow; row < rowCount + 1; row++)
				{
					// The first fully blank row, across columns 1 to columnCount, ends the scan.
					// Rows below it are neither checked nor marked.
					if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
					{
						break;
					}
					// Each blank required cell gets its own comment, and InvalidateCell makes the
					// grid repaint that cell so the note shows at once.
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].AddComment()).Text = "Kindly select valid sales ledger name.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, salesLedgerNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					// Only a blank date is caught here; this method does no date parsing.
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].AddComment()).Text = "Invoice Date is not at per DD-MMM-YY format.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, invoiceDateColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].AddComment()).Text = "Kindly provide valid Invoice Number.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, invoiceNumberColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment()).Text = "Kindly select valid customer name.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, customerNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].AddComment()).Text = "Kindly select valid sales ledger name.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, salesLedgerNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment()).Text = "Kindly provide valid inventory name.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, inventoryNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment()).Text = "Kindly provide valid inventory unit of measurement.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].DisplayText))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].AddComment()).Text = "Kindly provide valid voucher type.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, salesChildVoucherTypeColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					// The master-list checks below run only for non-blank values, so a blank cell
					// already marked above is not reported a second time as unknown.
					var inventory = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
					var inventoryUnit = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
					var hsnCode = salesWithInventorySpreadSheet.ActiveSheet.Range[row, hsnCodeColumnIndex].DisplayText;
					// The probe item carries name, unit and HSN code, so whether it counts as
					// known depends on how StockItem compares against stockItems. A failing item
					// is added once per row, so the same item can appear in invalidInventoryItems
					// more than once.
					var tmpInventory = new StockItem(inventory, inventoryUnit, "", 0m) { HSNCode = hsnCode };
					if (!string.IsNullOrWhiteSpace(inventory) && !stockItems.Contains(tmpInventory))
					{
						invalidInventoryItems.Add(tmpInventory);
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment()).Text = "Inventory does not exists in tally.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, inventoryNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					// List<string>.Contains compares strings ordinally, so unit names must match
					// the known units with the same case.
					if (!string.IsNullOrWhiteSpace(inventoryUnit) && !units.ToList().Contains(inventoryUnit))
					{
						invalidInventoryUnits.Add(inventoryUnit);
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment()).Text = "Inventory Unit does not exists in tally.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					var voucherType = salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(voucherType) && !salesChildVoucherTypes.Contains(voucherType))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].AddComment()).Text = "Voucher Type does not exists in tally.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, salesChildVoucherTypeColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					// Status must be blank or exactly "NotStarted"; any other text, including a
					// different case, is rejected.
					var stat = salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(stat) && !("NotStarted").Equals(stat))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment()).Text = "Status value is incorrect. It should be NotStarted or blank.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, statusColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					var total = salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
					// When Total is blank or not parseable, totalValue stays zero (TryParse also
					// writes zero on failure). The sum check below still runs against zero, so the
					// same cell can be marked again. Parsing follows the current culture.
					var totalValue = decimal.Zero;
					if (string.IsNullOrWhiteSpace(total))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment()).Text = "Total value can not be blank.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, totalColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
					else if (!decimal.TryParse(total, out totalValue))
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment()).Text = "Total value is not a valid decimal.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, totalColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}

					// The calculated total adds every column from Inventory_Amount up to the
					// column before Total, each value taken from RoundingCellValue with 2. For
					// example, with Inventory_Amount at 5 and Total at 9, columns 5 to 8 holding
					// 100, 9, 9 and 0.5 require a Total of exactly 118.5. If Inventory_Amount lies
					// right of Total, nothing is added and the sum is zero.
					var totalCalculatedValue = decimal.Zero;
					for (var i = inventoryAmountColumnIndex; i < totalColumnIndex; i++)
					{
						var hcValue = RoundingCellValue(row, i, 2);
						totalCalculatedValue = totalCalculatedValue + hcValue;
					}
					// The comparison is an exact decimal comparison with no tolerance. The comment
					// on the cell gives the calculated sum so the user can correct the cell.
					if (totalValue - totalCalculatedValue != 0)
					{
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment()).Text = @"Total value is not matching. Total credit amount is: " + totalCalculatedValue.ToString();
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, totalColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						status = false;
					}
				}

				// The ledger check runs even after row failures, so its marks are added in the
				// same pass. It relies on customerNameColumnIndex and salesLedgerNameColumnIndex
				// found above.
				if (!ValidationInputLedgers())
				{
					errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
					status = false;
				}

				return status;
			}
			catch (Exception ex)
			{
				// The exception is logged and rethrown, so the caller gets no status or message
				// from this call.
				_logger.Error("Exception while marking error for invalid input ledgers. Exception: "+ ex.GetExceptionDetail());
				throw;
			}
		}

		#endregion Validate input data and set error

		#region Validation input ledgers

		/// <summary>
		/// Returns false when any customer or sales ledger cell names a ledger missing from
		/// ledgersMap. It also returns false when a header names an input ledger unknown to
		/// ledgersMap and that column holds a non-zero or non-numeric value. Names are compared
		/// after upper-casing, so the check ignores case.
		/// </summary>
		private bool ValidationInputLedgers()
		{
			try
			{
				// The loader comes from SetPreProcessors and must be set before this runs.
				var inputLedger = this.PreProcessorLoader.GetInputLedgers();

				// The entries under the "TaxLedger" key of the input are later compared with
				// ledgersMap["TaxLedger"]. The entries under the "ExpenseLedger" key are compared
				// with ledgersMap["ExpenseLedgers"], and the round-off entries with
				// ledgersMap["SalesRoundingOffLedgers"].
				var inputExpenseLedgers = inputLedger["TaxLedger"].Select(t => t.ToUpper()).ToList();
				var inputTaxLedgers = inputLedger["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
				var inputRoundOffLedgers = inputLedger["RoundOffLedger"].Select(l => l.ToUpper()).ToList();

				var exitsInputTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
				var exitsSalesLedgers = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
				var exitsSalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
				var exitsExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
				var exitsRoundOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

				// Except keeps the distinct input names that are absent from the existing list.
				// For example, input {CGST, SGST, FREIGHT} against existing {CGST, SGST} leaves
				// {FREIGHT}.
				var invalidInputTaxLedgerNames = inputExpenseLedgers.Except(exitsInputTaxLedgers).ToList();
				var invalidInputExpenseLedgerNames = inputTaxLedgers.Except(exitsExpenseLedgers).ToList();
				var invalidInputRoundOffLedgerNames = inputRoundOffLedgers.Except(exitsRoundOffLedgers).ToList();

				var status = true;
				var rowCount = (salesWithInventorySpreadSheet.ActiveGrid).RowCount;

				// An empty used range means there are no rows or headers to check, so true is
				// returned.
				if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
				{
					return status;
				}
				var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

				// The same row bounds and blank-row stop as in ValidateInputDataAndSetError keep
				// both passes on the same set of rows.
				for (var row = actualDataStartRow; row <= rowCount; row++)
				{
					if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
					{
						break;
					}

					var customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText;
					// Customer names are checked against the party ledgers, and sales ledger names
					// against the sales and expense ledgers. The invalid lists are fields that
					// this method appends to without clearing.
					if (!string.IsNullOrWhiteSpace(customerName) && !exitsSalesPartyNameLedgers.Contains(customerName.ToUpper()))
					{
						invalidSalesPartyNameLedgers.Add(customerName);
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment()).Text = "Ledger does not exists in tally.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, customerNameColumnIndex);
						status = false;
					}

					var salesLedgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(salesLedgerName) && !exitsSalesLedgers.Contains(salesLedgerName.ToUpper()))
					{
						invalidSalesLedgers.Add(salesLedgerName);
						(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].AddComment()).Text = "Ledger does not exists in tally.";
						(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(row, salesLedgerNameColumnIndex);
						status = false;
					}
				}
				// Distinct compares the original text with case, so "Abc" and "ABC" both stay in
				// the list.
				invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();
				invalidSalesLedgers = invalidSalesLedgers.Distinct().ToList();

				// Headers are matched against the three invalid-name sets. A header found in more
				// than one set is flagged once for each set it is found in.
				for (var column = 0; column < columnCount; column++)
				{
					var columnName = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText;
					if (invalidInputExpenseLedgerNames.Contains(columnName.ToUpper()))
					{

						var ledgerNameExists = false;
						// A header counts as used when any row of ResultDataTable holds a value in
						// that column that is not blank and not a decimal zero. Text that does not
						// parse also counts as used. For example, "", "0" and "0.00" leave the
						// column unflagged, while "12.5" or "abc" flag it.
						foreach (DataRow inputRow in ResultDataTable.Rows)
						{
							if (inputRow[columnName] != null && !string.IsNullOrWhiteSpace(inputRow[columnName].ToString()))
							{
								var value = decimal.Zero;
								if (decimal.TryParse(inputRow[columnName].ToString(), out value))
								{
									var zeroValue = decimal.Zero;
									if (zeroValue.Equals(value))
									{
										continue;
									}
								}
								ledgerNameExists = true;
								break;
							}
						}
						if (ledgerNameExists)
						{
							invalidInputExpenseLedgers.Add(columnName);
							(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment()).Text = "Ledger does not exists in tally.";
							(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(1, column + 1);
							status = false;
						}
					}

					// This is the same usage test for headers found among the unknown names taken
					// from the "TaxLedger" input; flagged headers go to invalidInputTaxLedgers.
					if (invalidInputTaxLedgerNames.Contains(columnName.ToUpper()))
					{
						var ledgerNameExists = false;
						foreach (DataRow inputRow in ResultDataTable.Rows)
						{
							if (inputRow[columnName] != null && !string.IsNullOrWhiteSpace(inputRow[columnName].ToString()))
							{
								var value = decimal.Zero;
								if (decimal.TryParse(inputRow[columnName].ToString(), out value))
								{
									var zeroValue = decimal.Zero;
									if (zeroValue.Equals(value))
									{
										continue;
									}
								}
								ledgerNameExists = true;
								break;
							}
						}
						if (ledgerNameExists)
						{
							invalidInputTaxLedgers.Add(columnName);
							(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment()).Text = "Ledger does not exists in tally.";
							(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(1, column + 1);
							status = false;
						}
					}

					// The round-off ledger headers get the same test, and flagged ones are
					// recorded in invalidInputRoundingOffLedgers.
					if (invalidInputRoundOffLedgerNames.Contains(columnName.ToUpper()))
					{
						var ledgerNameExists = false;
						foreach (DataRow inputRow in ResultDataTable.Rows)
						{
							if (inputRow[columnName] != null && !string.IsNullOrWhiteSpace(inputRow[columnName].ToString()))
							{
								var value = decimal.Zero;
								if (decimal.TryParse(inputRow[columnName].ToString(), out value))
								{
									var zeroValue = decimal.Zero;
									if (zeroValue.Equals(value))
									{
										continue;
									}
								}
								ledgerNameExists = true;
								break;
							}
						}
						if (ledgerNameExists)
						{
							invalidInputRoundingOffLedgers.Add(columnName);
							(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment()).Text = "Ledger does not exists in tally.";
							(salesWithInventorySpreadSheet.ActiveGrid).InvalidateCell(1, column + 1);
							status = false;
						}
					}
				}
				invalidInputTaxLedgerNames = invalidInputTaxLedgerNames.Distinct().ToList();
				return status;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while validating input ledgers. Exception: " + ex.GetExceptionDetail());
				throw;
			}
		}

		/// <summary>
		/// Creates the loader, uploader and validator for this form from EntityMetadata, and the
		/// loader also from inputLedgers. The global:: prefix is needed because inside this class
		/// the name PreProcessorLoader refers to the member rather than the namespace. Failures are
		/// logged and rethrown.
		/// </summary>
		private void SetPreProcessors()
		{
			try
			{
				PreProcessorLoader = new global::PreProcessorLoader.ECommerce.SalesWithInventoryPreProcessorLoader(EntityMetadata, inputLedgers);
				PreProcessorUploader = new global::PreProcessorUploader.SalesWithInventoryPreProcessorUploader(EntityMetadata);
				Validator = new SalesWithInventoryValidator();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting pre processors. Exception: "+ex.GetExceptionDetail());
				throw;
			}
		}

		#endregion

		#endregion
	}
}
