/*
 * Fills the sales spreadsheet from a GSTR1 JSON file, one sheet row per invoice, by turning the
 * file's rows into a DataTable and copying mapped fields into sheet columns whose indexes live in
 * form fields (-1 means absent). LoadGSTR1File drives the import: a row whose
 * invoice-number-plus-GSTIN key is new claims the next sheet row, and a repeat of that key merges
 * into the row already claimed, adding its cess and its rate-based taxable and tax amounts to the
 * values there. Rate values go through SetSalesLedgerAndTaxColumnValues, which picks ledger column
 * headers from GSTR1JsonSetting and finds them on the sheet by header text. Ledgers it cannot
 * place are gathered in two shared collections and shown in one error message once every row is
 * done. GSTR1SalesFormFieldMap must be filled by SetGSTR1SalesFormFieldMap before a load, because
 * every DataTable column is matched against it.
 */
using BusinessEntity.GSTR1.JSON;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Utility;
using JaldeTix.Utility;
using BusinessEntity;
using BusinessLayer;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
		#region "Private Methods"

		/// <summary>
		/// Sizes the first worksheet's grid and the active grid to the row count GetMaxRowCount
		/// gives for the table, before any cells are written. Nothing happens if the workbook has
		/// no worksheets, and errors are logged and rethrown.
		/// </summary>
		private void SetSheetMaxRowCount(DataTable dt)
		{
			try
			{
				if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
				{
					IWorksheet activeSheet = salesSpreadSheet.Workbook.Worksheets[0];
					int maxRowCount = GetMaxRowCount(dt);
					// The grid is looked up by the first worksheet's name in GridCollection, and
					// the active grid is set as well, so both views report the same row count.
					salesSpreadSheet.GridCollection[activeSheet.Name].RowCount = maxRowCount;
					salesSpreadSheet.ActiveGrid.RowCount = maxRowCount;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Runs the whole import, and the order of calls matters. Column indexes and the
		/// GSTIN-to-customer map are set up first, because the row loop reads them. The
		/// missing-ledger lists are emptied so the report covers only this file. Unused ledger
		/// columns are deleted and the default voucher type is set only after every row is written.
		/// Any exception is logged and rethrown to the caller.
		/// </summary>
		private void LoadGSTR1File()
		{
			try
			{
				SetColumnIndex();
				SetGstInToCustomerNameMap();

				missingSalesLedgersInSheet.Clear();
				missingTaxLedgersInSheet.Clear();

				DataTable dt = ReadGSTR1JsonFile(GSTR1JsonSetting.GSTR1JsonFilePath);
				SetSheetMaxRowCount(dt);

				// currentRow is the next free sheet row for a new invoice; the merge branch moves
				// it for a while and then restores it.
				int currentRow = actualDataStartRow;
				int processingcurrentRow = 0;
				int totalRow = dt.Rows.Count;

				foreach (DataRow row in dt.Rows)
				{
					// The counter is post-incremented, so the log counts from 0: the first of 5
					// rows logs "0 out of 5".
					_logger.Info(string.Format("Processing row: {0} out of {1}", processingcurrentRow++, totalRow));

					// These two values are filled only when their columns are visited, so the Rate
					// case passes them on only if those columns come before Rate in the
					// DataTable's column order.
					string customerGSTIN = string.Empty;
					string placeOfSupply = string.Empty; 

					string invoiceNumber = row["Invoice number"].ToString();
					if (string.IsNullOrWhiteSpace(invoiceNumber))
					{
						invoiceNumber = string.Empty;
					}

					string customerGSTINNumber = row["GSTIN/UIN of Recipient"].ToString();
					if (string.IsNullOrWhiteSpace(customerGSTINNumber))
					{
						customerGSTINNumber = string.Empty;
					}

					// The key always contains "-", so it is never blank and the whitespace test
					// below always passes. For example, "INV1" and "29ABC" give "INV1-29ABC", and
					// rows with both values blank all share the key "-" and merge into one sheet
					// row.
					string invoiceNumberplusCustomerGstIN = invoiceNumber + "-" + customerGSTINNumber;

					if (!string.IsNullOrWhiteSpace(invoiceNumberplusCustomerGstIN) && invoiceNumberRowNumberMap.ContainsKey(invoiceNumberplusCustomerGstIN))
					{
						// Keeps the next free row so that merging into an earlier invoice row does
						// not use up a new sheet row.
						int tempRow = currentRow;
						currentRow = invoiceNumberRowNumberMap[invoiceNumberplusCustomerGstIN];

						foreach (DataColumn column in dt.Columns)
						{
							// Column names are upper-cased before lookup, and the map's keys are
							// stored upper-cased, so a header such as "Invoice number" still
							// matches.
							if (GSTR1SalesFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
							{
								string actualColumnName = GSTR1SalesFormFieldMap[column.ColumnName.ToUpper()];

								switch (actualColumnName)
								{
									case "Place_of_Supply":
										if (placeOfSupplyColumnIndex == -1)
										{
											// Inside the switch, continue moves the foreach on to
											// the next column and skips the rest of this case.
											continue;
										}
										placeOfSupply = row[column.ColumnName].ToString();
										break;
									case "Customer_GSTIN":
										if (customerGstInColumnIndex == -1)
										{
											continue;
										}
										customerGSTIN = row[column.ColumnName].ToString();
										// Reads the GSTIN from the sheet cell written when the
										// invoice was first seen, since this branch does not write
										// the GSTIN cell again.
										PopulateCustomerNameFromGSTIn(currentRow);
										break;
									case "Cess":
										if (cessColumnIndex == -1)
										{
											continue;
										}
										// Cess is summed rather than replaced. If the cell holds
										// "10.5" and this row has "4", the cell becomes "14.5".
										// Text that does not parse counts as 0.
										string cessColumnValue = salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value;
										decimal cessValue = 0;
										if (!string.IsNullOrWhiteSpace(cessColumnValue))
										{
											decimal.TryParse(cessColumnValue, out cessValue); 
										}

										string cessColumnValue2 = row[column.ColumnName].ToString();
										decimal cessValue2 = 0;
										if (!string.IsNullOrWhiteSpace(cessColumnValue2))
										{
											decimal.TryParse(cessColumnValue2, out cessValue2);
										}
										cessValue2 += cessValue;
										salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value = cessValue2.ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, cessColumnIndex);
										break;
									case "Rate":
										// Adds this row's taxable value and tax amounts to the
										// ledger columns picked by its rate, so an invoice spread
										// over several rates fills several columns on the same
										// sheet row.
										SetSalesLedgerAndTaxColumnValues(customerGSTIN, placeOfSupply, row, column, currentRow);
										break;
								}
							}
						}

						// Runs after the column loop, so a name found from the GSTIN takes
						// priority over the receiver name.
						SetBlankCustomerName(currentRow);

						currentRow = tempRow;
					}
					else
					{
						// Records the row so later rows with the same invoice and GSTIN merge into
						// it.
						invoiceNumberRowNumberMap[invoiceNumberplusCustomerGstIN] = currentRow;

						foreach (DataColumn column in dt.Columns)
						{
							if (GSTR1SalesFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
							{
								string actualColumnName = GSTR1SalesFormFieldMap[column.ColumnName.ToUpper()];

								switch (actualColumnName)
								{
									case "Invoice_Date":
										if (invoiceDateColumnIndex == -1)
										{
											continue;
										}
										// Convert.ToDateTime throws on DBNull or unparsable text.
										// The exception reaches the outer catch, which logs it and
										// rethrows, so the load stops partway.
										salesSpreadSheet.ActiveSheet.Range[currentRow, invoiceDateColumnIndex].Value = Convert.ToDateTime(row[column.ColumnName]).ToString("dd-MMM-yy");
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, invoiceDateColumnIndex);
										break;
									case "Invoice_Number":
										if (invoiceNumberColumnIndex == -1)
										{
											continue;
										}
										salesSpreadSheet.ActiveSheet.Range[currentRow, invoiceNumberColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, invoiceNumberColumnIndex);
										break;
									case "Place_of_Supply":
										if (placeOfSupplyColumnIndex == -1)
										{
											continue;
										}
										placeOfSupply = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveSheet.Range[currentRow, placeOfSupplyColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, placeOfSupplyColumnIndex);
										break;
									case "Customer_GSTIN":
										if (customerGstInColumnIndex == -1)
										{
											continue;
										}
										customerGSTIN = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerGstInColumnIndex);
										// Called after the GSTIN cell is written, because the
										// lookup reads the GSTIN from the sheet, not from the
										// DataRow.
										PopulateCustomerNameFromGSTIn(currentRow);
										break;
									case "Reciever Name":
									case "Trade/Legal name":
										if (receiverNameColumnIndex == -1)
										{
											continue;
										}
										salesSpreadSheet.ActiveSheet.Range[currentRow, receiverNameColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, receiverNameColumnIndex);
										break;
									case "Total":
										if (totalColumnIndex == -1)
										{
											continue;
										}
										salesSpreadSheet.ActiveSheet.Range[currentRow, totalColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, totalColumnIndex);
										break;
									case "Cess":
										if (cessColumnIndex == -1)
										{
											continue;
										}
										salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value = row[column.ColumnName].ToString();
										salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, cessColumnIndex);
										break;
									case "Rate":
										SetSalesLedgerAndTaxColumnValues(customerGSTIN, placeOfSupply, row, column, currentRow);
										break;
								}
							}
						}

						SetBlankCustomerName(currentRow);

						// Only a new invoice moves the sheet on a row, so the sheet ends up with
						// one row per distinct key.
						currentRow++;
					}
				}

				DeleteUnusedSalesLedgers();
				DeleteUnusedTaxLedgers();

				if (missingSalesLedgersInSheet.Any() || missingTaxLedgersInSheet.Any())
				{
					string message = string.Empty;

					if (missingSalesLedgersInSheet.Any())
					{
						// The same sales ledger can be reported by many rows, so duplicates are
						// removed here. Tax ledgers are already unique because they are kept as
						// dictionary keys.
						missingSalesLedgersInSheet = missingSalesLedgersInSheet.Distinct().ToList();
						message = "Following Sales Ledger is missing: ";
						message += Environment.NewLine;
						foreach (string item in missingSalesLedgersInSheet)
						{
							message += item + ",";
						}
						// Removes the comma after the last name. With two names the line reads,
						// for example, "Local Sale-18,Interstate Sale-5".
						message = message.TrimEnd(',');
					}

					// Puts the tax part on its own line only when a sales part was written before
					// it.
					if (message.Length > 0)
					{
						message += Environment.NewLine;
					}
					if (missingTaxLedgersInSheet.Any())
					{			
						message += "Following Tax Ledger is missing: ";
						foreach (string item in missingTaxLedgersInSheet.Keys)
						{
							message += item + ",";
						}
						message = message.TrimEnd(',');
					}
					// The second argument is true here, while the drop-down handler passes false
					// for its error.
					ShowErrorMessage(message, true);
				}

				SetDefaultVoucherType();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while loading GSTR1 file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// This method sets the sales ledger and tax ledger values in the sheet based on the ledger setting.
		/// </summary>
		private void SetSalesLedgerAndTaxColumnValues(string customerGSTIN, string placeOfSupply, DataRow row, DataColumn column, int currentRow)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(placeOfSupply))
				{
					// Keeps the text after the first "-" and trims it. For example, "29-Karnataka"
					// becomes "Karnataka". IndexOf returns -1 when there is no dash, so the whole
					// string is kept.
					placeOfSupply = placeOfSupply.Substring(placeOfSupply.IndexOf("-") + 1);
					placeOfSupply = placeOfSupply.Trim();
				}

				bool isLocalState = IsLocalState(row);
				string salesColumName = GetSalesColumnName(row[column.ColumnName].ToString(), isLocalState);
				if (!string.IsNullOrWhiteSpace(salesColumName))
				{
					int sheetIndex = GetSheetIndex(salesColumName);
					if (sheetIndex != -1)
					{
						string sheetValue = salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value;
						decimal sheetIntValue = 0;
						if (!string.IsNullOrWhiteSpace(sheetValue))
						{
							// A cell that does not parse counts as 0, so this row's value replaces
							// it instead of being added.
							decimal.TryParse(sheetValue, out sheetIntValue);
						}

						// The DataRow indexer throws if the table has no "Taxable Value" column,
						// unlike the tax columns below, which are checked with Contains first.
						string value = row["Taxable Value"].ToString();
						decimal intValue = 0;
						if (!string.IsNullOrWhiteSpace(value))
						{
							decimal.TryParse(value, out intValue);
						}
						intValue += sheetIntValue;
						salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value = intValue.ToString();
						salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, sheetIndex);
					}
				}
				else
				{
					string message = isLocalState ? "Local Sale" : "Interstate Sale";
					// Recorded as state kind plus raw rate, for example "Interstate Sale-12". Any
					// rate that GetSalesColumnName does not list, such as "18.0", lands here too.
					missingSalesLedgersInSheet.Add(message + "-" + row[column.ColumnName].ToString());
				}

				// For rate "0" this map is always empty, because GetTaxColumnNames has no
				// zero-rate branch, so zero-rated rows add no tax amounts and report no missing
				// tax ledger.
				Dictionary<string, string> taxColumns = GetTaxColumnNames(row[column.ColumnName].ToString(), isLocalState);
				foreach (string key in taxColumns.Keys)
				{
					string taxColumnName = taxColumns[key];
					if (!string.IsNullOrWhiteSpace(taxColumnName))
					{
						int taxSheetIndex = GetSheetIndex(taxColumnName);
						if (taxSheetIndex != -1)
						{
							string sheetValue = salesSpreadSheet.ActiveSheet.Range[currentRow, taxSheetIndex].Value;
							decimal sheetIntValue = 0;
							if (!string.IsNullOrWhiteSpace(sheetValue))
							{
								decimal.TryParse(sheetValue, out sheetIntValue);
							}
							// The keys are the settings' TaxType values, so only the exact strings
							// "SGST", "CGST" and "IGST" lead to a write. Each tax type reads its
							// own amount column and treats a missing column as 0.
							if ("SGST".Equals(key))
							{
								string value = string.Empty;
								decimal intValue = 0;
								if (row.Table.Columns.Contains("State/UT Tax"))
								{
									value = row["State/UT Tax"].ToString();
								}
								if (!string.IsNullOrWhiteSpace(value))
								{
									decimal.TryParse(value, out intValue);
								}

								intValue += sheetIntValue;
								salesSpreadSheet.ActiveSheet.Range[currentRow, taxSheetIndex].Value = intValue.ToString();
								salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxSheetIndex);
							}
							else if ("CGST".Equals(key))
							{
								string value = string.Empty;
								decimal intValue = 0;
								if (row.Table.Columns.Contains("Central Tax"))
								{
									value = row["Central Tax"].ToString();
								}
								if (!string.IsNullOrWhiteSpace(value))
								{
									decimal.TryParse(value, out intValue);
								}

								intValue += sheetIntValue;
								salesSpreadSheet.ActiveSheet.Range[currentRow, taxSheetIndex].Value = intValue.ToString();
								salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxSheetIndex);
							}
							else if ("IGST".Equals(key))
							{
								string value = string.Empty;
								decimal intValue = 0;
								if (row.Table.Columns.Contains("Integrated Tax"))
								{
									value = row["Integrated Tax"].ToString();
								}
								if (!string.IsNullOrWhiteSpace(value))
								{
									decimal.TryParse(value, out intValue);
								}

								intValue += sheetIntValue;
								salesSpreadSheet.ActiveSheet.Range[currentRow, taxSheetIndex].Value = intValue.ToString();
								salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxSheetIndex);
							}
						}
					}
					else
					{
						// Built as tax type plus rate, for example "CGST-5"; only the key appears
						// in the final message.
						string missingLedgerName = key + "-" + row[column.ColumnName].ToString();
						missingTaxLedgersInSheet[missingLedgerName] = row[column.ColumnName].ToString(); //It is assigned to a dictionary, so that duplicate row entries will not be added.
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting sales ledger and tax columns values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Finds a column by its header text in sheet row 1 and returns its 1-based index, or -1
		/// when there is no match or the grid has no rows. Header matching is exact and
		/// case-sensitive. For example, a header in the third used column gives i = 2 and returns
		/// 3, which matches the 1-based Range indexing used by the callers.
		/// </summary>
		private int GetSheetIndex(string columnName)
		{
			try
			{
				int sheetIndex = -1;
				if (salesSpreadSheet.ActiveGrid.RowCount > 0)
				{
					// Only as many columns as the used range has in row 1 are searched, so a
					// header beyond the used range is never found.
					int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
					for (int i = 0; i < columnCount; i++)
					{
						if (columnName.Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
						{
							sheetIndex = i + 1;
							break;
						}
					}
				}
				return sheetIndex;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting sheet index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Maps upper-cased JSON column headers to the names that LoadGSTR1File's switch cases
		/// test. For example, "Invoice value" feeds the Total column and "Cess Amount" feeds Cess.
		/// The indexer overwrites existing entries, so running this again is harmless.
		/// </summary>
		private void SetGSTR1SalesFormFieldMap()
		{
			try
			{
				GSTR1SalesFormFieldMap[("GSTIN/UIN of Recipient").ToUpper()] = "Customer_GSTIN";
				GSTR1SalesFormFieldMap[("Invoice Number").ToUpper()] = "Invoice_Number";
				GSTR1SalesFormFieldMap[("Invoice Date").ToUpper()] = "Invoice_Date";
				GSTR1SalesFormFieldMap[("Place of Supply").ToUpper()] = "Place_of_Supply";
				GSTR1SalesFormFieldMap[("Reciever Name").ToUpper()] = "Reciever Name";
				GSTR1SalesFormFieldMap[("Rate").ToUpper()] = "Rate";
				GSTR1SalesFormFieldMap[("Invoice value").ToUpper()] = "Total";
				GSTR1SalesFormFieldMap[("Cess Amount").ToUpper()] = "Cess";
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting GSTR1 Sales Form Field Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// This method checks to see if it is local state sales or inter state sales.
		/// </summary>
		private bool IsLocalState(DataRow row)
		{
			try
			{
				decimal centralTax = 0;
				decimal.TryParse(row["Central Tax"].ToString(), out centralTax);
				return centralTax > 0;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while checking is local state. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// This method gets the sales column name based on the rate, if it is local state sales or inter state sales.
		/// </summary>
		private string GetSalesColumnName(string rateString, bool isLocalState)
		{
			try
			{
				string columnName = string.Empty;
				GSTR1JsonSalesLedgerSetting gstr1JsonSalesLedgerSetting = null;
				if (GSTR1JsonSetting != null && GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings != null)
				{
					if (isLocalState)
					{
						gstr1JsonSalesLedgerSetting = GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Local Sale"));
					}
					else
					{
						gstr1JsonSalesLedgerSetting = GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Interstate Sale"));
					}

					if (gstr1JsonSalesLedgerSetting == null)
					{
						_logger.Info(string.Format("Do not find the Sales Ledger Setting for isLocalState : {0}", isLocalState));
						// No matching setting is logged at Info level and returns an empty name,
						// which the caller reports as a missing sales ledger.
						return columnName;
					}

					if ("0".Equals(rateString) || ("0.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales0Pct;
					}
					else if ("3".Equals(rateString) || ("3.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales3Pct;
					}
					else if ("5".Equals(rateString) || ("5.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales5Pct;
					}
					else if ("12".Equals(rateString) || ("12.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales12Pct;
					}
					else if ("18".Equals(rateString) || ("18.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales18Pct;
					}
					else if ("28".Equals(rateString) || ("28.00".Equals(rateString)))
					{
						columnName = gstr1JsonSalesLedgerSetting.Sales28Pct;
					}
				}
				return columnName;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting column name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// This method gets the tax column name based on the rate, if it is local state sales or inter state sales.
		/// </summary>
		private Dictionary<string, string> GetTaxColumnNames(string rateString, bool isLocalState)
		{
			try
			{
				Dictionary<string, string> columnNameMap = new Dictionary<string, string>();
				List<GSTR1JsonTaxLedgerSetting> gstr1JsonTaxLedgerSettings = new List<GSTR1JsonTaxLedgerSetting>();
				if (GSTR1JsonSetting != null && GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings != null)
				{
					if (isLocalState)
					{
						GSTR1JsonTaxLedgerSetting gstr1JsonTaxSGSTLedgerSetting = GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings.FirstOrDefault(tls => "SGST".Equals(tls.TaxType));
						GSTR1JsonTaxLedgerSetting gstr1JsonTaxCGSTLedgerSetting = GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings.FirstOrDefault(tls => "CGST".Equals(tls.TaxType));
						if (gstr1JsonTaxSGSTLedgerSetting != null)
						{
							gstr1JsonTaxLedgerSettings.Add(gstr1JsonTaxSGSTLedgerSetting);
						}
						if (gstr1JsonTaxCGSTLedgerSetting != null)
						{
							gstr1JsonTaxLedgerSettings.Add(gstr1JsonTaxCGSTLedgerSetting);
						}

					}
					else
					{
						GSTR1JsonTaxLedgerSetting gstr1JsonTaxIGSTLedgerSetting = GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings.FirstOrDefault(tls => "IGST".Equals(tls.TaxType));
						if (gstr1JsonTaxIGSTLedgerSetting != null)
						{
							gstr1JsonTaxLedgerSettings.Add(gstr1JsonTaxIGSTLedgerSetting);
						}
					}

					// When no tax setting exists, the empty map is returned and the caller records
					// nothing as missing for this row.
					if (!gstr1JsonTaxLedgerSettings.Any())
					{
						_logger.Info(string.Format("Do not find the Tax Ledger Setting for isLocalState : {0}", isLocalState));
						return columnNameMap;
					}

					foreach (GSTR1JsonTaxLedgerSetting tax in gstr1JsonTaxLedgerSettings)
					{
						if ("3".Equals(rateString) || "3.00".Equals(rateString))
						{
							// Keyed by tax type, so two settings with the same type cannot both
							// appear. This cannot happen here anyway, because FirstOrDefault picks
							// one per type.
							columnNameMap[tax.TaxType] = tax.Rate3Pct;
						}
						else if ("5".Equals(rateString) || "5.00".Equals(rateString))
						{
							columnNameMap[tax.TaxType] = tax.Rate5Pct;
						}
						else if ("12".Equals(rateString) || "12.00".Equals(rateString))
						{
							columnNameMap[tax.TaxType] = tax.Rate12Pct;
						}
						else if ("18".Equals(rateString) || "18.00".Equals(rateString))
						{
							columnNameMap[tax.TaxType] = tax.Rate18Pct;
						}
						else if ("28".Equals(rateString) || "28.00".Equals(rateString))
						{
							columnNameMap[tax.TaxType] = tax.Rate28Pct;
						}
					}
				}
				return columnNameMap;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting column name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Fills a map from upper-cased state names to two-character code strings. The indexer
		/// overwrites an existing key, so when a name is assigned more than once the last value
		/// stays.
		/// </summary>
		private void SetStateAndGstNumberMap()
		{
			try
			{
				StateAndGstNumberMap["JAMMU AND KASHMIR"] = "01";
				StateAndGstNumberMap["HIMACHAL PRADESH"] = "02";
				StateAndGstNumberMap["PUNJAB"] = "03";
				StateAndGstNumberMap["CHANDIGARH"] = "04";
				StateAndGstNumberMap["UTTARAKHAND"] = "05";
				StateAndGstNumberMap["HARYANA"] = "06";
				StateAndGstNumberMap["DELHI"] = "07";
				StateAndGstNumberMap["RAJASTHAN"] = "08";
				StateAndGstNumberMap["UTTAR PRADESH"] = "09";
				StateAndGstNumberMap["BIHAR"] = "10";
				StateAndGstNumberMap["SIKKIM"] = "11";
				StateAndGstNumberMap["ARUNACHAL PRADESH"] = "12";
				StateAndGstNumberMap["NAGALAND"] = "13";
				StateAndGstNumberMap["MANIPUR"] = "14";
				StateAndGstNumberMap["MIZORAM"] = "15";
				StateAndGstNumberMap["TRIPURA"] = "16";
				StateAndGstNumberMap["MEGHALAYA"] = "17";
				StateAndGstNumberMap["ASSAM"] = "18";
				StateAndGstNumberMap["WEST BENGAL"] = "19";
				StateAndGstNumberMap["JHARKHAND"] = "20";
				StateAndGstNumberMap["ODISHA"] = "21";
				StateAndGstNumberMap["CHATTISGARH"] = "22";
				StateAndGstNumberMap["MADHYA PRADESH"] = "23";
				StateAndGstNumberMap["GUJARAT"] = "24";
				StateAndGstNumberMap["DADRA AND NAGAR HAVELI AND DAMAN & DIU"] = "26";
				StateAndGstNumberMap["DADRA AND NAGAR HAVELI AND DAMAN & DIU"] = "26";
				StateAndGstNumberMap["MAHARASHTRA"] = "27";
				StateAndGstNumberMap["ANDHRA PRADESH"] = "28";
				StateAndGstNumberMap["KARNATAKA"] = "29";
				StateAndGstNumberMap["GOA"] = "30";
				StateAndGstNumberMap["LAKSHADWEEP"] = "31";
				StateAndGstNumberMap["KERALA"] = "32";
				StateAndGstNumberMap["TAMIL NADU"] = "33";
				StateAndGstNumberMap["PUDUCHERRY"] = "34";
				StateAndGstNumberMap["ANDAMAN AND NICOBAR ISLANDS"] = "35";
				StateAndGstNumberMap["TELANGANA"] = "36";
				StateAndGstNumberMap["ANDHRA PRADESH"] = "37";
				StateAndGstNumberMap["LADAKH"] = "38";
				StateAndGstNumberMap["OTHER TERRITORY"] = "97";
				StateAndGstNumberMap["CENTRE JURISDICTION"] = "99";
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting state and gst number map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// This method sets the GstIn to Customer Name Map. Which contains the GSTIN number as key and customer name as value.
		/// </summary>
		private void SetGstInToCustomerNameMap()
		{
			// Rebuilds both lookup maps from the party ledgers each time a file loads. The ledger
			// list itself is fetched only when ledgersMap has no "SalesPartyNameLedgers" entry, so
			// later loads reuse the cached list.
			try
			{
				CustomerNameToGSTINMap.Clear();
				GSTINToCustomerMap.Clear();

				ILedgerBL _ledgerBL = new LedgerBL();

				if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
				{
					ledgersMap["SalesPartyNameLedgers"] = _ledgerBL.GetSalesLedgerForPartyName();
				}

				if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
				{
					foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
					{
						// Only ledgers with both a name and a GSTIN are indexed. When two ledgers
						// share a GSTIN or a name, the one read last wins.
						if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
						{
							CustomerNameToGSTINMap[ledger.Name] = ledger;
							GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
						}
					}
				}

			}
			catch (Exception ex)
			{
				_logger.Error("Exception whlie setting GstIn to Customer Name Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Copies the matching ledger's name into the customer-name cell, using the GSTIN already
		/// in the sheet's GSTIN cell as the key. The key must match exactly, with no trimming or
		/// case change. Nothing is written when either column is absent, the GSTIN is unknown, or
		/// the ledger name is blank.
		/// </summary>
		private void PopulateCustomerNameFromGSTIn(int currentRow)
		{
			try
			{
				if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
				{
					if (!string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value))
					{
						string gstInValue = salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value;
						if (!string.IsNullOrWhiteSpace(gstInValue) && GSTINToCustomerMap.ContainsKey(gstInValue))
						{
							if (!string.IsNullOrWhiteSpace(GSTINToCustomerMap[gstInValue].Name))
							{
								salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = GSTINToCustomerMap[gstInValue].Name.ToString();
								salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating customer name from GSTIN number. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Falls back to the receiver name when the customer-name cell is still empty, so a GSTIN
		/// match written earlier is never overwritten.
		/// </summary>
		private void SetBlankCustomerName(int currentRow)
		{
			try
			{
				if (receiverNameColumnIndex != -1 && customerNameColumnIndex != -1)
				{
					if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value))
					{
						string temp = salesSpreadSheet.ActiveSheet.Range[currentRow, receiverNameColumnIndex].Value;
						if (!string.IsNullOrWhiteSpace(temp))
						{
							salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = temp;
							salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting blank customer name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Runs the action named by the clicked item's text and shows that text on the button.
		/// Errors are logged and shown to the user rather than rethrown, so a failed action leaves
		/// the form open.
		/// </summary>
		private void sbGenericActions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				string selectedText = e.ClickedItem.Text;
				sbGenericActions.Text = selectedText;
				switch (selectedText)
				{
					case "Load Failed Entries":
						LoadFailedEntries();
						break;
					case "Highlight Total Difference":
						HighlightTotalDifference();
						break;
					case "Refresh Ledgers":
						// The ledgers are cleared before being loaded again, so the refresh starts
						// from an empty set.
						ClearRequiredLedgers();
						PopulateRequiredLedgers();
						ShowSuccessMessage("Ledgers are refreshed successfully.");
						break;
					case "Set Customer Detail From GSTIN":
						PopulateCustomerNameFromGSTIN();
						break;
				}
			}
			catch (Exception ex)
			{
				string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}
	}
}
