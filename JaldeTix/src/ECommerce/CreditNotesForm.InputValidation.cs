/*
 * Validates the credit-note sheet shown in the form's grid before it is processed, and loads
 * ledger name lists from the template file. ValidateInputDataAndSetError finds the required
 * headers in row one and stores their one-based indexes in shared fields. It then checks each data
 * row from actualDataStartRow down to the first blank row, and afterwards calls
 * ValidationInputLedgers, which uses those indexes to compare customer names and ledger headers
 * with the lists in ledgersMap. Problems are reported as cell comments, with the cell repainted,
 * and as a true/false result plus a message. RoundingCellValue and HasValidDecimal round amounts
 * to two places and write them back into the sheet while a row total is summed.
 * SetInputRoundingOffLedgers and SetInputExpenseLedgers read the template workbook and store the
 * names under matching headers in inputLedgers.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using BusinessLayer;
using log4net;
using PreProcessorLoader.Interface;

namespace JaldeTix.ECommerce
{
	public partial class CreditNotesForm : Form
	{

		/// <summary>
		/// Returns false when a customer name, or a ledger column header that holds real amounts,
		/// is named in the input ledger lists but is missing from the matching ledgersMap list.
		/// Each hit is appended to one of invalidInputSalesPartyNameLedgers,
		/// invalidInputSalesLedgers, invalidInputExpenseLedgers, invalidInputTaxLedgers or
		/// invalidInputRoundingOffLedgers. Those lists are not cleared here, and each hit is marked
		/// on the grid.
		/// </summary>
		private bool ValidationInputLedgers()
		{
			try
			{
				// Every name is upper-cased on both sides, so matching ignores case.
				// Enumerable.First throws InvalidOperationException when a required key is absent,
				// and the exception is logged and rethrown below.
				var inputSalesLedgers = PreProcessorLoader.GetInputLedgers();
				var salesLedgers = inputSalesLedgers.First(l => l.Key.Equals("Sales")).Value.Select(l => l.ToUpper()).ToList();
				var salesPartyNameLedgers = inputSalesLedgers.First(l => l.Key.Equals("SalesPartyNameLedgers")).Value.Select(l => l.ToUpper()).ToList();
				var dutiesAndTaxesLedgers = inputSalesLedgers.First(l => l.Key.Equals("Duties and Taxes")).Value.Select(l => l.ToUpper()).ToList();
				var expenseLedgers = inputSalesLedgers.First(l => l.Key.Equals("Expenses / Income")).Value.Select(l => l.ToUpper()).ToList();
				var roundingOffLedgers = inputSalesLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();
				var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
				var salesAndExpenseLedger = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
				var tallyExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
				var tallyRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
				var tallySalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
				// Tax ledgers are merged into the sales set, so a sales header that exists in
				// tally only as a tax ledger is not reported as a missing sales ledger.
				salesAndExpenseLedger = taxLedgers.Union(salesAndExpenseLedger).ToList();
				// Each difference keeps only the input names that have no tally match. For
				// example, input sales {SALES A, SALES B} against tally {SALES A} gives {SALES B},
				// and only columns or customers in such a list can be flagged.
				var salesLedgersDiffrence = salesLedgers.Except(salesAndExpenseLedger).ToList();
				var customerPartyNameLedgerDiffrence = salesPartyNameLedgers.Except(tallySalesPartyNameLedgers).ToList();
				var dutiesAndTaxesLedgersDiffrence = dutiesAndTaxesLedgers.Except(taxLedgers).ToList();
				var expenseLedgersDiffrence = expenseLedgers.Except(tallyExpenseLedgers).ToList();
				var roundingOffLedgersDiffrence = roundingOffLedgers.Except(tallyRoundingOffLedgers).ToList();
				bool inputDataValidFlag = true;

				// Rows run from actualDataStartRow to the grid's row count; the column count comes
				// from the used cells of header row one.
				int totalRows = creditNotesSpreadSheet.ActiveGrid.RowCount;
				int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

				for (int rowIndex = actualDataStartRow; rowIndex <= totalRows; rowIndex++)
				{
					// The first row that is blank across every used column ends the data, so rows
					// below a gap are not checked.
					if (creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
						break;

					string customerName = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;
					// Depends on customerNameColumnIndex having been set by the header scan in
					// ValidateInputDataAndSetError. A blank name is skipped here because that
					// method already reports it.
					if (!string.IsNullOrWhiteSpace(customerName) && customerPartyNameLedgerDiffrence.Contains(customerName.ToUpper()))
					{
						invalidInputSalesPartyNameLedgers.Add(customerName);
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
						inputDataValidFlag = false;
					}
				}

				// This Columns collection is zero-based, unlike the one-based Range indexes used
				// elsewhere.
				for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
				{
					string headerColumn = creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText.ToUpper();
					if (salesLedgersDiffrence.Contains(headerColumn))
					{
						// A missing sales ledger is reported only if some row of ResultDataTable
						// holds a value in that column that is non-blank and not zero. Columns
						// whose rows are all blank or "0.00" pass. A value such as "abc" that does
						// not parse counts as real and flags the column.
						bool isValidateRequired = false;
						foreach (DataRow tempDataRow in ResultDataTable.Rows)
						{
							if (tempDataRow[headerColumn] != null && !string.IsNullOrWhiteSpace(tempDataRow[headerColumn].ToString()))
							{
								if (decimal.TryParse(tempDataRow[headerColumn].ToString(), out decimal ledgerValue) && decimal.Zero.Equals(ledgerValue))
									continue;

								isValidateRequired = true;
								break;
							}
						}

						if (isValidateRequired)
						{
							invalidInputSalesLedgers.Add(headerColumn);
							creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
							inputDataValidFlag = false;
						}
					}

					// Same rule for expense ledgers. A header present in several difference lists
					// is checked and can be flagged once per list.
					if (expenseLedgersDiffrence.Contains(headerColumn))
					{
						bool isValidateRequired = false;
						foreach (DataRow tempDataRow in ResultDataTable.Rows)
						{
							if (tempDataRow[headerColumn] != null && !string.IsNullOrWhiteSpace(tempDataRow[headerColumn].ToString()))
							{
								if (decimal.TryParse(tempDataRow[headerColumn].ToString(), out decimal ledgerValue) && decimal.Zero.Equals(ledgerValue))
									continue;

								isValidateRequired = true;
								break;
							}
						}

						if (isValidateRequired)
						{
							invalidInputExpenseLedgers.Add(headerColumn);
							creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
							inputDataValidFlag = false;
						}
					}

					// Same rule for duties-and-taxes ledgers, compared only against the tax ledger
					// list from ledgersMap.
					if (dutiesAndTaxesLedgersDiffrence.Contains(headerColumn))
					{
						bool isValidateRequired = false;
						foreach (DataRow tempDataRow in ResultDataTable.Rows)
						{
							if (tempDataRow[headerColumn] != null && !string.IsNullOrWhiteSpace(tempDataRow[headerColumn].ToString()))
							{
								if (decimal.TryParse(tempDataRow[headerColumn].ToString(), out decimal ledgerValue) && decimal.Zero.Equals(ledgerValue))
									continue;

								isValidateRequired = true;
								break;
							}
						}

						if (isValidateRequired)
						{
							invalidInputTaxLedgers.Add(headerColumn);
							creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
							inputDataValidFlag = false;
						}
					}

					// Same rule for rounding-off ledgers.
					if (roundingOffLedgersDiffrence.Contains(headerColumn.ToUpper()))
					{
						bool isValidateRequired = false;
						foreach (DataRow tempDataRow in ResultDataTable.Rows)
						{
							if (tempDataRow[headerColumn] != null && !string.IsNullOrWhiteSpace(tempDataRow[headerColumn].ToString()))
							{
								if (decimal.TryParse(tempDataRow[headerColumn].ToString(), out decimal ledgerValue) && decimal.Zero.Equals(ledgerValue))
									continue;

								isValidateRequired = true;
								break;
							}
						}

						if (isValidateRequired)
						{
							invalidInputRoundingOffLedgers.Add(headerColumn);
							creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
							inputDataValidFlag = false;
						}
					}
				}
				return inputDataValidFlag;
			}
			catch (Exception ex)
			{
				// The exception is logged and then rethrown unchanged, so the caller still sees
				// the failure.
				_logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}

		/// <summary>
		/// Reads the template file and stores the row-two names under every "Rounding Off" header,
		/// replacing any earlier list. The column loop runs from one through the last used
		/// column.
		/// </summary>
		private void SetInputRoundingOffLedgers()
		{
			try
			{
				var roundingLedgers = new List<string>();
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication application = excelEngine.Excel;
					// The template at CsvTemplateFilePath is opened in a separate XlsIO workbook
					// that is disposed with the engine. Only its first worksheet is read.
					application.DefaultVersion = ExcelVersion.Excel2016;
					application.Workbooks.Add(CsvTemplateFilePath);
					var inputLedgersWorksheet = application.Workbooks[0].Worksheets[0];
					// The row count tested is the form's grid, not the template. With an empty
					// grid an empty list is stored.
					if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
					{
						int totalColumns = inputLedgersWorksheet.UsedRange.Columns.Count();
						for (int columnIndex = 1; columnIndex <= totalColumns; columnIndex++)
						{
							// Both sides are upper-cased, so the header match ignores case.
							if ("Rounding Off".ToUpper().Equals(inputLedgersWorksheet.Range[1, columnIndex].Value.ToUpper()))
							{
								roundingLedgers.Add(inputLedgersWorksheet.Range[2, columnIndex].Value);
							}
						}
					}
					inputLedgers["Rounding Off"] = roundingLedgers;
				}
			}
			catch (Exception ex)
			{
				_logger.Error($"Exception while setting input rounding off ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}

		/// <summary>
		/// Validate data fields on input sheet.
		/// </summary>
		private bool ValidateInputDataAndSetError(out string errorMessage)
		{
			try
			{
				// Any single failure sets InputValid to false. The row loop keeps going, so every
				// bad cell gets its own comment before the method returns.
				var InputValid = true;
				errorMessage = string.Empty;

				// Every index is reset to -1, meaning "not found", so a column found in an earlier
				// sheet is not reused for this one.
				customerNameColumnIndex = -1;
				customerGstInColumnIndex = -1;
				placeOfSupplyColumnIndex = -1;
				statusColumnIndex = -1;
				statusCommentsColumnIndex = -1;
				totalColumnIndex = -1;
				narrationColumnIndex = -1;
				roundOffColumnIndex = -1;
				invoiceDateColumnIndex = -1;
				invoiceNumberColumnIndex = -1;
				creditNoteChildVoucherTypeColumnIndex = -1;
				natureOfReturnColumnIndex = -1;
				cnDateColumnIndex = -1;
				creditNoteNumberColumnIndex = -1;
				// Returns before any header scan when the grid is shorter than the rows that come
				// before the data.
				if (creditNotesSpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
				{
					errorMessage = "Sales sheet is invalid and has does not have column values.";
					return false;
				}

				var totalColums = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
				// Columns are zero-based, so one is added to get the Range index. If a header
				// appears twice, the later column wins.
				for (int columnIndex = 0; columnIndex < totalColums; columnIndex++)
				{
					if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						customerNameColumnIndex = columnIndex + 1;
					}
					// Customer_GSTIN is located but never required by the checks below.
					if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						customerGstInColumnIndex = columnIndex + 1;
					}
					if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						placeOfSupplyColumnIndex = columnIndex + 1;
					}
					if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						statusColumnIndex = columnIndex + 1;
					}
					if ("StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						statusCommentsColumnIndex = columnIndex + 1;
					}
					if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						narrationColumnIndex = columnIndex + 1;
					}
					if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						invoiceDateColumnIndex = columnIndex + 1;
					}
					if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						invoiceNumberColumnIndex = columnIndex + 1;
					}
					if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						// The round-off column is taken by position as the column just left of
						// Total, not by its header. For example, Total at zero-based 9 gives
						// totalColumnIndex 10 and roundOffColumnIndex 9.
						roundOffColumnIndex = columnIndex;
						totalColumnIndex = columnIndex + 1;
					}
					if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						creditNoteChildVoucherTypeColumnIndex = columnIndex + 1;
					}
					if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						natureOfReturnColumnIndex = columnIndex + 1;
					}
					if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						cnDateColumnIndex = columnIndex + 1;
					}
					if ("CN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
					{
						creditNoteNumberColumnIndex = columnIndex + 1;
					}
				}

				// Required columns are checked in a fixed order, and the first missing one returns
				// with its own message.
				if (customerNameColumnIndex == -1)
				{
					errorMessage = "Customer_Name column does not exists.";
					return false;
				}

				if (placeOfSupplyColumnIndex == -1)
				{
					errorMessage = "Place_of_Supply column does not exists.";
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

				if (narrationColumnIndex == -1)
				{
					errorMessage = "Narration column does not exists.";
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

				if (creditNoteChildVoucherTypeColumnIndex == -1)
				{
					errorMessage = "Voucher_Type column does not exists.";
					return false;
				}

				if (creditNoteNumberColumnIndex == -1)
				{
					errorMessage = "CN_Number column does not exists";
					return false;
				}

				if (cnDateColumnIndex == -1)
				{
					errorMessage = "CN_Date column does not exists.";
					return false;
				}

				if (natureOfReturnColumnIndex == -1)
				{
					errorMessage = "Nature_of_Return column does not exists.";
					return false;
				}

				// Rows are scanned from actualDataStartRow to the grid's row count, stopping at
				// the first fully blank row.
				int totalRow = creditNotesSpreadSheet.ActiveGrid.RowCount;
				for (int rowIndex = actualDataStartRow; rowIndex < totalRow + 1; rowIndex++)
				{
					if (creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColums].IsBlank)
						break;

					// Only emptiness is tested; the cell text is not parsed as a date here.
					if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, cnDateColumnIndex].DisplayText))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, cnDateColumnIndex].AddComment().Text = "Kindly provide valid CN Date.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, cnDateColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].DisplayText))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].AddComment().Text = "Kindly select valid Nature Of Return.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].DisplayText))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					string voucherType = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].DisplayText;
					// A blank voucher type was reported just above. A non-blank one must appear in
					// creditNotesChildVoucherTypes.
					if (!string.IsNullOrWhiteSpace(voucherType) && !creditNotesChildVoucherTypes.Contains(voucherType))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}

					string status = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(status))
					{
						// Status may be blank or exactly "NotStarted". string.Equals is ordinal,
						// so "notstarted" is rejected.
						if (!"NotStarted".Equals(status))
						{
							creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
							errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
							InputValid = false;
						}
					}

					string total = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
					// totalInput stays zero when Total is blank or does not parse. The sum check
					// below can then add a second comment to the same cell.
					decimal totalInput = new decimal();
					if (string.IsNullOrWhiteSpace(total))
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}
					else
					{
						if (!decimal.TryParse(total, out totalInput))
						{
							creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
							creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
							errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
							InputValid = false;
						}
					}

					decimal totalRowValue = new decimal();
					// Sums every cell from the Narration column up to the one before Total. For
					// example, Narration at 5 and Total at 10 sums columns 5 through 9.
					// RoundingCellValue rounds and writes back each cell, and text cells such as
					// the narration add zero.
					for (int tempColumnIndex = narrationColumnIndex; tempColumnIndex < totalColumnIndex; tempColumnIndex++)
					{
						decimal roundingValue = RoundingCellValue(rowIndex, tempColumnIndex);
						totalRowValue += roundingValue;
					}

					// The comparison is exact after rounding. For example, cells 100.005 and 50
					// round to 100.01 + 50 = 150.01, so a Total of 150.01 passes and 150 fails.
					if ((totalInput - totalRowValue) != decimal.Zero)
					{
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = $"Total value is not matching. Total credit amount is: {totalRowValue.ToString()}";
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						InputValid = false;
					}
				}

				// Ledger checks run even when row checks failed, and only after the header scan,
				// because they need customerNameColumnIndex.
				if (!ValidationInputLedgers())
				{
					errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
					InputValid = false;
				}

				return InputValid;
			}
			catch (Exception ex)
			{
				_logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}

		/// <summary>
		/// Returns a cell's numeric value rounded to two places, writing the rounded value back
		/// into the sheet when the cell had more digits. It returns zero when neither the raw value
		/// nor the display text parses.
		/// </summary>
		private decimal RoundingCellValue(int rowIndex, int columnIndex)
		{
			try
			{
				decimal cellValue = new decimal();
				// The raw value is tried first. For example, "12.345" has three decimals, so it is
				// rounded away from zero to 12.35 and that text replaces the cell value.
				string volumeCellValue = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
				if (decimal.TryParse(volumeCellValue, out cellValue))
				{
					if (!HasValidDecimal(volumeCellValue))
					{
						cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
					}
				}

				// Checked a second time against the display text because the displayed string can
				// differ from the raw value; the return value comes from this parse, and a display
				// text that does not parse returns the value parsed from the raw value.
				string datagridCellValue = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
				if (!decimal.TryParse(datagridCellValue, out _))
				{
					return cellValue;
				}

				if (decimal.TryParse(datagridCellValue, out cellValue))
				{
					if (!HasValidDecimal(datagridCellValue))
					{
						// The same two-place rounding is applied to the display text's parse, and
						// the result replaces the cell value again.
						cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
						creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
						creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
					}
				}

				return cellValue;
			}
			catch (Exception ex)
			{
				_logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}

		/// <summary>
		/// Returns true when the string is blank, has no ".", or has at most two characters after
		/// the first ".". For example, "12.345" has length 6 with "." at index 2, and 6 - 2 - 1 = 3
		/// gives false, while "12.5" gives 1 and true. Only "." is treated as the decimal
		/// separator.
		/// </summary>
		private bool HasValidDecimal(string s)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
					return true;

				return (s.Length - s.IndexOf(".") - 1) <= 2;
			}
			catch (Exception ex)
			{
				_logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}

		/// <summary>
		/// Same approach as the rounding-off loader, applied to "Expenses / Income" headers; it
		/// leaves an empty list when the grid has no rows.
		/// </summary>
		private void SetInputExpenseLedgers()
		{
			try
			{
				List<string> expenseLedgers = new List<string>();
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication application = excelEngine.Excel;
					application.DefaultVersion = ExcelVersion.Excel2016;
					// The template is loaded in its own XlsIO workbook, and only its first
					// worksheet is read.
					application.Workbooks.Add(CsvTemplateFilePath);
					var inputLedgersWorksheet = application.Workbooks[0].Worksheets[0];
					if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
					{
						int totalColumns = inputLedgersWorksheet.UsedRange.Columns.Count();
						for (int columnIndex = 1; columnIndex <= totalColumns; columnIndex++)
						{
							// Header names are upper-cased on both sides, and each matching column
							// contributes the name in row two beneath it.
							if ("Expenses / Income".ToUpper().Equals(inputLedgersWorksheet.Range[1, columnIndex].Value.ToUpper()))
							{
								expenseLedgers.Add(inputLedgersWorksheet.Range[2, columnIndex].Value);
							}
						}
					}
					// The stored list replaces any earlier "Expenses / Income" entry in
					// inputLedgers.
					inputLedgers["Expenses / Income"] = expenseLedgers;
				}
			}
			catch (Exception ex)
			{
				_logger.Error($"Exception while setting input expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
				throw;
			}
		}
	}
}
