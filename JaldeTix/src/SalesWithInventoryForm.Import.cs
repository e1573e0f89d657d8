/*
 * Fills the sales-with-inventory spreadsheet from SalesWithInventoryEntities once a workbook has
 * loaded, or writes the entities to a CSV file when they do not fit in the grid. The load handler
 * picks the first worksheet, formats it, and then calls the loader. The loader first makes sure
 * the sheet has a column for every tax and expense ledger name, inserting new columns after the
 * last "Duties and Taxes" column. It then builds a map from each name to its 1-based column and
 * writes one entity per row. The fixed columns are found by matching the header text in the second
 * row, and their positions are stored in shared index fields that both SetNumberFormat and the
 * populate step assign. The helpers log and rethrow their exceptions, so errors end up in the load
 * handler, which logs them and shows them to the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Utility;

namespace JaldeTix
{
	public partial class SalesWithInventoryForm : Form
	{

		#region Events

		/// <summary>
		/// Handles the spreadsheet's workbook-loaded event and runs the whole load sequence. Any
		/// exception from the helpers below is caught here, logged and shown as a message rather
		/// than escaping the event.
		/// </summary>
		private void salesWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
		{
			try
			{
				if (salesWithInventorySpreadSheet.Workbook != null && salesWithInventorySpreadSheet.Workbook.Worksheets != null
					&& salesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
				{
					// Every helper in this file works on ActiveSheet, so the first worksheet must
					// be made active before any of them runs.
					salesWithInventorySpreadSheet.ActiveSheet = salesWithInventorySpreadSheet.Workbook.Worksheets[0];
					SetSheetMaxRowCount();
				}

				// Formatting and data loading run only when the control reports at least one
				// grid.
				if (args.GridCollection != null && args.GridCollection.Count > 0)
				{
					// The order matters: SetNumberFormat scans the header positions before
					// LoadSalesWithInventoryEntities inserts any ledger columns, and the entity
					// data is written last.
					ResetStatusColumnBackColor();
					SetDataTypeOnSheet();
					SetCellEvents();
					SetNumberFormat();
					LoadSalesWithInventoryEntities();
				}
			}
			catch (Exception ex)
			{
				String message = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Returns the 1-based column just right of the last column whose first-row header is
		/// "Duties and Taxes". Example: headers at 0-based indexes 20 and 21 leave
		/// lastTaxLedgerIndex at 22, and the method returns 23. An empty sheet gives -1, and a
		/// sheet with no such header gives 0.
		/// </summary>
		private int GetLastTaxLedgerIndex()
		{
			try
			{
				int lastTaxLedgerIndex = -1;
				if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
				{
					return lastTaxLedgerIndex;
				}
				else
				{
					// The loop bound comes from the column count of the used range's second row,
					// while the headers themselves are read from the sheet's first row.
					int columnsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
					for (int index = 0; index < columnsCount; index++)
					{
						// The loop does not stop at the first match, so each later match replaces
						// the earlier one and the last matching column wins.
						if ("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
						{
							// Rows and Columns here are 0-based, but Range in the insert code is
							// 1-based, so the index is shifted by one.
							lastTaxLedgerIndex = index + 1;
						}
					}
					return lastTaxLedgerIndex + 1;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Maps each tax or expense name in the second row to its 1-based column, counting only
		/// columns whose first-row header is exactly "Duties and Taxes" or "Expenses / Income". An
		/// empty sheet gives an empty map.
		/// </summary>
		private Dictionary<String, int> GetTaxColumnsInSheet()
		{
			try
			{
				Dictionary<String, int> taxLedgersNameAndIndexinWorksheet = new Dictionary<string, int>();
				if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
				{
					return taxLedgersNameAndIndexinWorksheet;
				}
				else
				{
					// This method takes its width from UsedRange.Columns, so every used column is
					// checked.
					int columnsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
					for (int index = 0; index < columnsCount; index++)
					{
						if ("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText) ||
							"Expenses / Income".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
						{
							// The key is the ledger name from the second row. If two columns carry
							// the same name, the later column overwrites the earlier one in the
							// map.
							taxLedgersNameAndIndexinWorksheet[salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText] = index + 1;
						}
					}
					return taxLedgersNameAndIndexinWorksheet;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Chooses between filling the grid in place and exporting a CSV file. Nothing happens when
		/// SalesWithInventoryEntities is null or empty.
		/// </summary>
		private void LoadSalesWithInventoryEntities()
		{
			try
			{
				if (SalesWithInventoryEntities != null && SalesWithInventoryEntities.Any())
				{
					// The in-place path is used only when there are fewer entities than the grid
					// has rows. Otherwise every entity goes to the CSV file instead.
					if (SalesWithInventoryEntities.Count < (salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).RowCount)
					{
						_logger.Info("Start importing the sales with inventory data.");
						// Tax ledger columns are added first. After that, GetLastTaxLedgerIndex
						// counts the new columns too, so the expense columns that follow land to
						// the right of all tax columns.
						Dictionary<String, int> taxLedgersNamesAndIndexes = AddMissingTaxLedgerColumns(GetMissingTaxLedgerColumns(), "Duties and Taxes");
						// Expense ledgers get their columns after the tax columns in the same way.
						AddMissingTaxLedgerColumns(SalesWithInventoryEntities.SelectMany(s => s.ExpenseEntities).Select(e => e.ExpenseLedgerName).Distinct().Except(GetTaxColumnsInSheet().Keys).ToList(), "Expenses / Income");
						// The sheet is scanned again because the first map holds only the newly
						// added tax columns. The re-read adds columns that already existed and the
						// new expense columns, and it replaces positions with the sheet's current
						// layout after all insertions.
						Dictionary<String, int> taxLedgersNamesAndIndexesInSheet = GetTaxColumnsInSheet();
						foreach (String taxColumnName in taxLedgersNamesAndIndexesInSheet.Keys)
						{
							taxLedgersNamesAndIndexes[taxColumnName] = taxLedgersNamesAndIndexesInSheet[taxColumnName];
						}
						// Every tax and expense name on an entity must be present in this map by
						// now, because the populate step looks names up without a fallback.
						PopulateSalesWithInventoryFromImportedData(taxLedgersNamesAndIndexes);
					}
					else
					{
						// The CSV path skips the sheet entirely and reports the saved file path to
						// the user.
						string importSheetPath = GenerateSheetToImportData();
						if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + importSheetPath +
							".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo,
														MessageBoxIcon.Information) == DialogResult.Yes)
						{
							// Process.Start on a file path opens the CSV with whichever program
							// the system associates with that file type.
							Process.Start(importSheetPath);
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Excetpion while loading sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Collects the distinct, non-blank tax names used by any entity that have no column in the
		/// sheet yet, in the order they are first seen. Null entries and entries without tax
		/// entities are skipped.
		/// </summary>
		private List<String> GetMissingTaxLedgerColumns()
		{
			try
			{
				List<String> taxLedgerColumnsInSheet = GetTaxColumnsInSheet().Keys.ToList();
				List<String> missingTaxLedgers = new List<string>();
				foreach (SalesWithInventoryEntity entry in SalesWithInventoryEntities)
				{
					if (entry != null && entry.TaxEntities != null && entry.TaxEntities.Any())
					{
						foreach (TaxEntity taxEntity in entry.TaxEntities)
						{
							// Blank names are left out here, so no column is ever created for
							// them. The second Contains check keeps each name from appearing more
							// than once in the result.
							if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !taxLedgerColumnsInSheet.Contains(taxEntity.TaxName)
								&& !missingTaxLedgers.Contains(taxEntity.TaxName))
							{
								missingTaxLedgers.Add(taxEntity.TaxName);
							}
						}
					}
				}
				return missingTaxLedgers;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Inserts one column of the ledger group per missing name, starting at
		/// GetLastTaxLedgerIndex, and returns each name with its 1-based column. Each new column
		/// goes one place right of the one before, so the names keep their list order. Example:
		/// starting at 23 with names A and B gives A at 23 and B at 24.
		/// </summary>
		private Dictionary<String, int> AddMissingTaxLedgerColumns(List<String> missingTaxLedgerColumns, String ledgerGroup)
		{
			try
			{
				Dictionary<String, int> taxNamesAndIndexes = new Dictionary<string, int>();
				int rowsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
				// An empty sheet gets no columns and an empty map, so the caller's later lookups
				// depend only on GetTaxColumnsInSheet.
				if (rowsCount == 0)
				{
					return taxNamesAndIndexes;
				}

				// The insert position is fixed once before the loop, and then moves right by one
				// for each column added.
				int lastIndex = GetLastTaxLedgerIndex();
				foreach (String missingTaxLedger in missingTaxLedgerColumns)
				{
					// Inserting at lastIndex shifts the existing column at that position, and
					// everything after it, one place to the right.
					salesWithInventorySpreadSheet.ActiveSheet.InsertColumn(lastIndex);

					// The new header cells copy their style from the column to their left, so each
					// inserted column looks like the tax column before it.
					salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastIndex - 1].CellStyle;
					// The first-row header must read exactly the ledger group so that
					// GetTaxColumnsInSheet later recognises this column.
					salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastIndex].Value = ledgerGroup;
					(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(1, lastIndex);

					salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastIndex - 1].CellStyle;
					salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastIndex].Value = missingTaxLedger;
					(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(2, lastIndex);

					// The style is copied for every used row, from row 1 to rowsCount, which
					// includes the two header rows again. The data cells in the new column
					// therefore share their left neighbour's formatting.
					for (int index = 1; index <= rowsCount; index++)
					{
						salesWithInventorySpreadSheet.ActiveSheet.Range[index, lastIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[index, lastIndex - 1].CellStyle;
					}
					// The map records the position right after insertion. Later insertions in the
					// same call happen to the right, so positions already recorded stay valid.
					taxNamesAndIndexes[missingTaxLedger] = lastIndex;
					lastIndex++;
				}
				return taxNamesAndIndexes;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Writes each entity into its own sheet row. It needs the ledger-name-to-column map built
		/// by LoadSalesWithInventoryEntities, and it writes nothing if the sheet is empty or any
		/// fixed header is missing.
		/// </summary>
		private void PopulateSalesWithInventoryFromImportedData(Dictionary<String, int> taxLedgersNamesAndIndexes)
		{
			try
			{
				int rowsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
				if (rowsCount == 0)
				{
					return;
				}
				// All index fields are reset to -1 so that positions left over from
				// SetNumberFormat or an earlier load cannot be reused when a header is now absent.
				voucherTypeColumnIndex = -1;
				invoiceDateColumnIndex = -1;
				invoiceNumberColumnIndex = -1;
				customerNameColumnIndex = -1;
				customerGstInColumnIndex = -1;
				placeOfSupplyColumnIndex = -1;
				buyerNameColumnIndex = -1;
				buyerAddress1ColumnIndex = -1;
				buyerAddress2ColumnIndex = -1;
				narrationColumnIndex = -1;
				salesLedgerNameColumnIndex = -1;
				inventoryNameColumnIndex = -1;
				inventoryQtyColumnIndex = -1;
				inventoryRateColumnIndex = -1;
				inventoryUnitOfMeasurementColumnIndex = -1;
				discountColumnIndex = -1;
				inventoryAmountColumnIndex = -1;
				totalColumnIndex = -1;
				hsnCodeColumnIndex = -1;

				int columnsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
				// Fixed headers are matched in the second row (Rows[1]). The else-if chain assigns
				// each column to at most one field, and when a header repeats, the later column
				// wins.
				for (int index = 0; index < columnsCount; index++)
				{
					if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						voucherTypeColumnIndex = index + 1;
					}
					else if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						invoiceDateColumnIndex = index + 1;
					}
					else if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						invoiceNumberColumnIndex = index + 1;
					}
					else if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						customerNameColumnIndex = index + 1;
					}
					else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						customerGstInColumnIndex = index + 1;
					}
					else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						placeOfSupplyColumnIndex = index + 1;
					}
					else if ("Buyer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						buyerNameColumnIndex = index + 1;
					}
					else if ("Buyer_Address1".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						buyerAddress1ColumnIndex = index + 1;
					}
					else if ("Buyer_Address2".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						buyerAddress2ColumnIndex = index + 1;
					}
					else if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						narrationColumnIndex = index + 1;
					}
					else if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						salesLedgerNameColumnIndex = index + 1;
					}
					else if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryNameColumnIndex = index + 1;
					}
					else if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryQtyColumnIndex = index + 1;
					}
					else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryRateColumnIndex = index + 1;
					}
					else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryUnitOfMeasurementColumnIndex = index + 1;
					}
					else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						discountColumnIndex = index + 1;
					}
					else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryAmountColumnIndex = index + 1;
					}
					else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						totalColumnIndex = index + 1;
					}
					else if ("HSN_Code".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						hsnCodeColumnIndex = index + 1;
					}
				}

				// All 19 fixed columns must be present. If any one is missing, the method skips
				// writing altogether and reports no error.
				if (voucherTypeColumnIndex != -1 &&
					invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 &&
						buyerNameColumnIndex != -1 && buyerAddress1ColumnIndex != -1 && buyerAddress2ColumnIndex != -1 && narrationColumnIndex != -1 &&
						salesLedgerNameColumnIndex != -1 && inventoryNameColumnIndex != -1 && hsnCodeColumnIndex != -1 &&
						inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1 &&
						discountColumnIndex != -1 && inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
				{
					// Entities are written one per row, starting at actualDataStartRow in list
					// order. Each write is followed by InvalidateCell so the grid repaints the
					// changed cell.
					int rowIndex = actualDataStartRow;
					int totalSalesWithInventoryEntities = 0;
					if (SalesWithInventoryEntities != null && SalesWithInventoryEntities.Count > 0)
					{
						totalSalesWithInventoryEntities = SalesWithInventoryEntities.Count;
					}
					int currentSalesWithInventoryEntitiesIndex = 1;
					foreach (SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
					{
						_logger.Info(String.Format("Start writing data for row {0} out of {1}", currentSalesWithInventoryEntitiesIndex, totalSalesWithInventoryEntities));

						// Voucher-Type
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = salesWithInventoryEntity.VoucherType ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, voucherTypeColumnIndex);

						// Invoice_Date
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = salesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, invoiceDateColumnIndex);

						// Invoice_Number
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = salesWithInventoryEntity.InvoiceNumber ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, invoiceNumberColumnIndex);

						// Customer-Name
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = salesWithInventoryEntity.CustomerName ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerNameColumnIndex);

						// Customer-GSTIn
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = salesWithInventoryEntity.CustomerGstIn ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerGstInColumnIndex);

						// Place-Of-Supply
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = salesWithInventoryEntity.PlaceOfSupply ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

						// Buyer-Name
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerNameColumnIndex].Value = salesWithInventoryEntity.BuyerName ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, buyerNameColumnIndex);

						// Buyer-Address1
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress1ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress1 ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, buyerAddress1ColumnIndex);

						// Buyer-Address2
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress2ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress2 ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, buyerAddress2ColumnIndex);

						// Narration
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = salesWithInventoryEntity.Narration ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, narrationColumnIndex);

						// SalesLedger_Name
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].Value = salesWithInventoryEntity.SalesLedgerName ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, salesLedgerNameColumnIndex);

						// Inventory_Name
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = salesWithInventoryEntity.InventoryName ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, inventoryNameColumnIndex);

						// HSN_Code
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = salesWithInventoryEntity.HsnCode ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, hsnCodeColumnIndex);


						// Inventory_Qty
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = salesWithInventoryEntity.InventoryQty.ToString() ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, inventoryQtyColumnIndex);

						// Inventory_Rate
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = salesWithInventoryEntity.InventoryRate.ToString() ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, inventoryRateColumnIndex);

						// Inventory_UOM
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = salesWithInventoryEntity.UnitOfMeasurement ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);

						// Discount
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].Value = salesWithInventoryEntity.Discount.ToString() ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, discountColumnIndex);

						// Inventory_Amount
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = salesWithInventoryEntity.InventoryAmount.ToString() ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, inventoryAmountColumnIndex);

						// TaxEntities
						foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
						{
							// Each tax amount goes into the column mapped to its tax name. A name
							// with no entry in the map throws, and the catch below logs and
							// rethrows it.
							int columnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
							salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
							(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, columnIndex);
						}

						// ExpenseEntities
						foreach (ExpenseEntity expenseEntity in salesWithInventoryEntity.ExpenseEntities)
						{
							// Expense amounts use the same map as the taxes, keyed by ledger name.
							// This works because LoadSalesWithInventoryEntities added a column for
							// every distinct expense ledger name.
							int columnIndex = taxLedgersNamesAndIndexes[expenseEntity.ExpenseLedgerName];
							salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = expenseEntity.ExpenseAmount.ToString();
							(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, columnIndex);
						}

						// Total
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = salesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;
						(salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);

						// The row counter and the log counter move together, so the log message
						// for entity n refers to row actualDataStartRow + n - 1.
						rowIndex++;
						currentSalesWithInventoryEntitiesIndex++;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating sales with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Builds the export table, adds one row per entity, saves it as a CSV file and returns the
		/// full path of that file.
		/// </summary>
		private String GenerateSheetToImportData()
		{
			try
			{
				DataTable resultRecords = GenerateDataTable();
				foreach (var item in SalesWithInventoryEntities)
				{
					DataRow dataRow = resultRecords.NewRow();
					dataRow["VoucherType"] = item.VoucherType;
					// The date uses the same "dd-MMM-yy" text format as the in-sheet import: a
					// two-digit day, an abbreviated month name and a two-digit year.
					dataRow["Invoice_Date"] = item.InvoiceDate.ToString("dd-MMM-yy");
					dataRow["Invoice_Number"] = item.InvoiceNumber;
					dataRow["Customer_Name"] = item.CustomerName;
					dataRow["Customer_GSTIN"] = item.CustomerGstIn;
					dataRow["Place_of_Supply"] = item.PlaceOfSupply;
					dataRow["Buyer_Name"] = item.BuyerName;
					dataRow["Buyer_Address1"] = item.BuyerAddress1;
					dataRow["Buyer_Address2"] = item.BuyerAddress2;
					dataRow["Narration"] = item.Narration;
					dataRow["Sales_Ledger_Name"] = item.SalesLedgerName;
					dataRow["Inventory_Name"] = item.InventoryName;
					dataRow["HSN_Code"] = item.HsnCode;
					dataRow["Inventory_Qty"] = item.InventoryQty;
					dataRow["Inventory_Rate"] = item.InventoryRate;
					dataRow["Inventory_UOM"] = item.UnitOfMeasurement;
					dataRow["Discount"] = item.Discount;
					dataRow["Inventory_Amount"] = item.InventoryAmount;
					// Tax and expense values are written into columns named after their ledgers.
					// Each of these columns exists because GenerateDataTable scanned the same
					// entities for names.
					foreach (TaxEntity taxEntity in item.TaxEntities ?? Enumerable.Empty<TaxEntity>())
					{
						dataRow[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
					}
					foreach (ExpenseEntity expenseEntity in item.ExpenseEntities)
					{
						dataRow[expenseEntity.ExpenseLedgerName] = expenseEntity.ExpenseAmount.ToString();
					}
					dataRow["Total"] = item.TotalAmount.ToString() ?? string.Empty;
					resultRecords.Rows.Add(dataRow);
				}
				// The file goes under an "Import" subfolder of AppDataFolder. The name carries a
				// timestamp down to the second, so exports made in different seconds get different
				// names.
				String directory = Path.Combine(AppDataFolder, "Import");
				String fileName = "SalesWithInventory_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
				String importSheetFilePath = Path.Combine(directory, fileName);
				// The export itself is handled by uiHelper.Export, and the path returned here is
				// the one given to it.
				uiHelper.Export(importSheetFilePath, resultRecords);
				return importSheetFilePath;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// The order in which columns are added here is the column order of the CSV: fixed columns
		/// first, then one column per distinct tax or expense ledger name in order of first use,
		/// then Total.
		/// </summary>
		private DataTable GenerateDataTable()
		{
			try
			{
				DataTable resultRecords = new DataTable();
				resultRecords.Columns.Add(new DataColumn("VoucherType", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Customer_Name", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Buyer_Name", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Buyer_Address1", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Buyer_Address2", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Narration", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Discount", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
				// These two fixed columns sit between Inventory_Amount and the ledger columns. An
				// expense ledger with one of these exact names reuses the existing column, because
				// of the Contains check below, instead of adding a new one.
				resultRecords.Columns.Add(new DataColumn("Misc Expense", typeof(string)));
				resultRecords.Columns.Add(new DataColumn("Income", typeof(string)));
				foreach (SalesWithInventoryEntity entry in SalesWithInventoryEntities)
				{
					foreach (TaxEntity taxEntity in entry.TaxEntities ?? Enumerable.Empty<TaxEntity>())
					{
						// The Contains checks keep one column per ledger name, even when many
						// entities share a tax or expense ledger.
						if (!resultRecords.Columns.Contains(taxEntity.TaxName))
						{
							resultRecords.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
						}
					}
					foreach (ExpenseEntity expenseEntity in entry.ExpenseEntities)
					{
						if (!resultRecords.Columns.Contains(expenseEntity.ExpenseLedgerName))
						{
							resultRecords.Columns.Add(new DataColumn(expenseEntity.ExpenseLedgerName, typeof(string)));
						}
					}
				}
				// Total is added last, so in the CSV it comes after every ledger column.
				resultRecords.Columns.Add(new DataColumn("Total", typeof(string)));
				return resultRecords;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Applies a two-decimal "0.00" display format to the rate, discount and amount-to-total
		/// columns of the data rows. For example, a value of 12.5 is shown as 12.50.
		/// </summary>
		private void SetNumberFormat()
		{
			try
			{
				// The row bound comes from the grid's RowCount rather than the used range, so
				// empty rows below the data are formatted too.
				int rowsCount = (salesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).RowCount;

				int columnsCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
				// Only five headers are looked up here, in the second row. The fields are not
				// reset first, so a header that is missing keeps whatever value the field already
				// had.
				for (int index = 0; index < columnsCount; index++)
				{
					if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryAmountColumnIndex = index + 1;
					}

					if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						totalColumnIndex = index + 1;
					}

					if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryQtyColumnIndex = index + 1;
					}

					if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						inventoryRateColumnIndex = index + 1;
					}

					if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
					{
						discountColumnIndex = index + 1;
					}
				}

				if (inventoryRateColumnIndex != -1)
				{
					// Rows from actualDataStartRow up to, but not including, RowCount are
					// formatted.
					for (int rowIndex = actualDataStartRow; rowIndex < rowsCount; rowIndex++)
					{
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].NumberFormat = "0.00";
					}
				}

				if (discountColumnIndex != -1)
				{
					for (int rowIndex = actualDataStartRow; rowIndex < rowsCount; rowIndex++)
					{
						salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].NumberFormat = "0.00";
					}
				}

				// Every column from Inventory_Amount to Total, both included, is formatted, which
				// covers any ledger columns that lie between them. Example: Inventory_Amount at 18
				// and Total at 25 formats columns 18 to 25, eight columns in each row.
				if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
				{
					for (int rowIndex = actualDataStartRow; rowIndex < rowsCount; rowIndex++)
					{
						for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
						{
							salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		#endregion
	}
}
