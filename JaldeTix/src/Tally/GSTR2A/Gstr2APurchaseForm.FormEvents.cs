/*
 * Prepares the GSTR-2A purchase spreadsheet and handles its events. When a workbook loads, ledger
 * names from the settings are compared with the ledger header columns on the sheet, and any
 * missing purchase and tax ledger columns are inserted before formatting and data loading run.
 * Other handlers reset the sheet from its template, rebuild dropdown lists, recompute row totals
 * for a chosen round-off mode, keep the progress bar text current and ask to save before the form
 * closes. Helpers read the B2B table of the GSTR-2A file, trim and round cell values, and keep
 * only the failed rows for a fresh load. Methods share the column-index fields, actualDataStartRow
 * and the triggeredFailedLoadEntries flag, which links ReloadFailedEntries to the workbook-loaded
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using BusinessEntity;
using BusinessEntity.GSTR2A;
using BusinessLayer;
using JaldeTix.Helper;
using ExcelDataUtility;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR2A
{
	public partial class Gstr2APurchaseForm : Form
	{
		/// <summary>
		/// Builds the list of tax ledger names the sheet must have as columns. For each tax ledger
		/// setting it collects every non-blank name from the five rate slots, then always adds
		/// "Cess". With no settings the result is just "Cess".
		/// </summary>
		private List<string> GetTaxLedgersFromMappings()
		{
			try
			{
				List<string> taxLedgerNames = new List<string>();
				if (GSTR2ASetting != null && GSTR2ASetting.Gstr2ATaxLedgerSettings != null)
				{
					foreach (var fieldMapping in GSTR2ASetting.Gstr2ATaxLedgerSettings)
					{
						if (!string.IsNullOrWhiteSpace(fieldMapping.Rate3Pct))
						{
							taxLedgerNames.Add(fieldMapping.Rate3Pct);
						}

						if (!string.IsNullOrWhiteSpace(fieldMapping.Rate5Pct))
						{
							taxLedgerNames.Add(fieldMapping.Rate5Pct);
						}

						if (!string.IsNullOrWhiteSpace(fieldMapping.Rate12Pct))
						{
							taxLedgerNames.Add(fieldMapping.Rate12Pct);
						}

						if (!string.IsNullOrWhiteSpace(fieldMapping.Rate18Pct))
						{
							taxLedgerNames.Add(fieldMapping.Rate18Pct);
						}

						if (!string.IsNullOrWhiteSpace(fieldMapping.Rate28Pct))
						{
							taxLedgerNames.Add(fieldMapping.Rate28Pct);
						}

					}
				}

				taxLedgerNames.Add("Cess");

				// Distinct drops repeated names with an ordinal, case-sensitive comparison and
				// keeps the first occurrence. If a setting maps both 5% and 12% to the same
				// ledger, only one column is requested.
				return taxLedgerNames.Distinct().ToList();
			}
			catch (Exception ex)
			{
				// The exception is logged and rethrown, so the workbook-loaded handler reports it
				// to the user.
				_logger.Error("Excpetion while getting purchase ledgers from mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Inserts one column for each missing purchase ledger, starting at the index from
		/// GetLastPurchaseLedgerIndex so the new columns stay inside the purchase block. Row 1 gets
		/// the group label "Purchase" and row 2 gets the ledger name.
		/// </summary>
		private void AddMissingPurchaseLedgerColumns(List<string> missingPurchaseLedgerColumns)
		{
			try
			{
				int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
				// An empty used range means no sheet content is loaded, so no columns are
				// inserted.
				if (rowCount == 0)
				{
					return;
				}

				// Get Last Purchase Ledger Index
				int lastPurchaseLedgerIndex = this.GetLastPurchaseLedgerIndex();

				foreach (var missingPurchaseLedgerColumn in missingPurchaseLedgerColumns)
				{
					// Add Missing Column
					this.purchaseSpreadSheet.ActiveSheet.InsertColumn(lastPurchaseLedgerIndex);
					// Each new cell copies the style of the cell to its left. Each changed cell is
					// invalidated so the grid redraws it.
					this.purchaseSpreadSheet.ActiveSheet.Range[1, lastPurchaseLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[1, lastPurchaseLedgerIndex - 1].CellStyle;
					this.purchaseSpreadSheet.ActiveSheet.Range[1, lastPurchaseLedgerIndex].Value = "Purchase";
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, lastPurchaseLedgerIndex);

					this.purchaseSpreadSheet.ActiveSheet.Range[2, lastPurchaseLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[2, lastPurchaseLedgerIndex - 1].CellStyle;
					this.purchaseSpreadSheet.ActiveSheet.Range[2, lastPurchaseLedgerIndex].Value = missingPurchaseLedgerColumn;
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, lastPurchaseLedgerIndex);

					// Restyles every used row of the new column, headers included, so data cells
					// match the neighbouring column.
					for (int i = 1; i <= rowCount; i++)
					{
						this.purchaseSpreadSheet.ActiveSheet.Range[i, lastPurchaseLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[i, lastPurchaseLedgerIndex - 1].CellStyle;
					}

					// Advancing the index keeps the names in list order. With a start index of 10
					// and names A, B, A goes to column 10 and B to column 11.
					lastPurchaseLedgerIndex++;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Works like the purchase version but for tax ledgers. The position comes from
		/// GetLastTaxLedgerIndex and row 1 is labelled "Duties and Taxes".
		/// </summary>
		private void AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns)
		{
			try
			{
				int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
				if (rowCount == 0)
				{
					return;
				}

				// Get Last Tax Ledger Index
				int lastTaxLedgerIndex = this.GetLastTaxLedgerIndex();

				foreach (var missingTaxLedgerColumn in missingTaxLedgerColumns)
				{
					// Add Missing Column
					this.purchaseSpreadSheet.ActiveSheet.InsertColumn(lastTaxLedgerIndex);
					this.purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex - 1].CellStyle;
					this.purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].Value = "Duties and Taxes";
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, lastTaxLedgerIndex);

					this.purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex - 1].CellStyle;
					this.purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].Value = missingTaxLedgerColumn;
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, lastTaxLedgerIndex);

					for (int i = 1; i <= rowCount; i++)
					{
						this.purchaseSpreadSheet.ActiveSheet.Range[i, lastTaxLedgerIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[i, lastTaxLedgerIndex - 1].CellStyle;
					}

					lastTaxLedgerIndex++;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Runs after the control opens a workbook. Purchase columns are inserted before the tax
		/// ledger columns are read, because inserting shifts later columns. GetLastTaxLedgerIndex
		/// therefore sees the final layout. Missing names come from a set difference: mappings [P1,
		/// P2] against sheet [P1] gives [P2]. Errors are shown to the user and are not rethrown.
		/// </summary>
		private void purchaseSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
		{
			// Get the active sheet.
			try
			{
				if (this.purchaseSpreadSheet.Workbook != null && this.purchaseSpreadSheet.Workbook.Worksheets != null && this.purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
				{
					// The first worksheet becomes active, so every column lookup below works on
					// it.
					this.purchaseSpreadSheet.ActiveSheet = this.purchaseSpreadSheet.Workbook.Worksheets[0];
				}

				// Cell comments are cleared and the grid redrawn before the ledger columns are
				// inspected.
				this.purchaseSpreadSheet.ActiveSheet.Comments.Clear();
				this.purchaseSpreadSheet.ActiveGrid.Invalidate();

				// Get Purchase Ledgers From Sheet
				List<string> purchaseLedgersFromSheet = GetPurchaseLedgersFromSheet();

				// Get Purchase Ledgers From Mappings
				List<string> purchaseLedgersFromMappings = GetPurchaseLedgersFromMappings();

				// Missing Columns
				List<string> missingPurchaseLedgerColumns = purchaseLedgersFromMappings.Except(purchaseLedgersFromSheet).ToList();

				// Add Missing Ledger Columns
				AddMissingPurchaseLedgerColumns(missingPurchaseLedgerColumns);

				// Get Tax Ledgers From Sheet
				List<string> taxLedgersFromSheet = GetTaxLedgersFromSheet();

				// Get Tax Ledgers From Mappings
				List<string> taxLedgersFromMappings = GetTaxLedgersFromMappings();

				// Missing Columns
				List<string> missingTaxLedgerColumns = taxLedgersFromMappings.Except(taxLedgersFromSheet).ToList();

				// Add Missing Ledger Columns
				AddMissingTaxLedgerColumns(missingTaxLedgerColumns);

				// Formatting and loading only run when the workbook loaded with at least one
				// grid.
				if (args.GridCollection != null && args.GridCollection.Count > 0)
				{
					// These setup steps need a grid, so they are skipped when the loaded workbook
					// has none.
					ResetStatusColumnBackColor();
					SetDataTypeOnSheet();
					SetCellEvents();
					SetNumberFormat();

					// A load started by LoadFailedEntries already holds only the failed rows, so
					// the GSTR-2A file is not loaded again.
					if (!triggeredFailedLoadEntries)
					{
						LoadGSTR2AFile();
					}

					// The flag is cleared here, so it affects only one load.
					triggeredFailedLoadEntries = false;
				}

			}
			catch (Exception ex)
			{
				string message = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Reopens the template file, which discards the current sheet contents. It then rebuilds
		/// the dropdown values and clears the summary labels. The child voucher types are populated
		/// before their dropdown is written, because that step sorts and writes them out.
		/// </summary>
		private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
		{
			try
			{
				this.purchaseSpreadSheet.Open(CsvTemplateFilePath);

				// Purchase Child Voucher Types
				PopulatePurchaseChildVoucherTypes();
				SetPurchaseChildVoucherNameDropdownValues();

				SetTaxDropdownValues();
				SetExpenseDropdownValues();
				SetRoundingOffDropdownValues();
				SetSupplierNameDropdownValues();
				SetPurchaseLedgerNameDropdownValues();

				ResetSummary();
			}
			catch (Exception ex)
			{
				string message = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Opens the template file with a separate XlsIO engine. It finds the Voucher_Type header
		/// in the row above actualDataStartRow, writes the sorted child voucher type names to a
		/// hidden sheet, and points a list validation on the Voucher_Type cells at those names. It
		/// then saves the template back to disk.
		/// </summary>
		private void SetPurchaseChildVoucherNameDropdownValues()
		{
			try
			{
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication application = excelEngine.Excel;
					application.DefaultVersion = ExcelVersion.Excel2016;
					application.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = application.Workbooks[0];
					IWorksheet currentWorksheet = workbook.Worksheets[0];
					currentWorksheet.EnableSheetCalculations();

					// Actual Data Start Row
					int startRow = this.actualDataStartRow;

					// Get Current Sheet Row Count
					int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;

					// Get Voucher Type Column Index
					int voucherTypeColumnIndex = -1;

					// The row count comes from the on-screen grid, not the template. With zero
					// grid rows the column index stays -1 and no validation is set, but the
					// template is still saved.
					if (rowCount > 0)
					{
						int columnCount = currentWorksheet.UsedRange.Columns.Count();
						for (int i = 1; i < columnCount; i++)
						{
							// Upper-casing both sides makes the header match case-insensitive.
							if ("Voucher_Type".ToUpper().Equals(currentWorksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								voucherTypeColumnIndex = i;
								break;
							}
						}
					}

					if (voucherTypeColumnIndex != -1)
					{
						// Get Data Validation Instance
						IDataValidation validation = currentWorksheet.Range[startRow, voucherTypeColumnIndex, rowCount, voucherTypeColumnIndex].DataValidation;

						// Sort Purchase Child Voucher Types
						this.purchaseChildVoucherTypes.Sort();

						// Reset Purchase Child Voucher Types
						if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
						{
							workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
						}

						// Get Hidden Purchase Child Voucher Type Sheet
						var hiddenPurchaseChildVoucherTypeSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
						hiddenPurchaseChildVoucherTypeSheet.Clear();
						hiddenPurchaseChildVoucherTypeSheet.Visibility = WorksheetVisibility.Hidden;

						if (this.purchaseChildVoucherTypes.Count > 0)
						{
							int rows = hiddenPurchaseChildVoucherTypeSheet.UsedRange.Rows.Count();
							IRange workSheet = hiddenPurchaseChildVoucherTypeSheet.Range;
							int count = 0;

							// Set Purchase Child Voucher Type Names
							foreach (var purchaseChildVoucherType in purchaseChildVoucherTypes)
							{
								// Names are written to column A from row 1 down, one per row.
								count += 1;

								workSheet[count, 1].Value = purchaseChildVoucherType;
							}

							// The used range is read again after writing. Three names give rows =
							// 3 and a list source of A1:A3.
							rows = hiddenPurchaseChildVoucherTypeSheet.UsedRange.Rows.Count();
							// A user list type backed by a cell range gives a dropdown. With the
							// error box off, values not in the list are still accepted.
							validation.AllowType = ExcelDataType.User;
							validation.DataRange = hiddenPurchaseChildVoucherTypeSheet.UsedRange[1, 1, rows, 1];
							validation.ShowErrorBox = false;
							validation.IsPromptBoxVisible = true;
							validation.ShowPromptBox = true;
						}
					}

					// The template is saved even when no Voucher_Type column was found.
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Sets the labels back to their prefixes with no numbers.
		/// </summary>
		private void ResetSummary()
		{
			try
			{
				lblTotalRecord.Text = "Total Records: ";
				lblTotalAmount.Text = "Total Amount: ";
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// The round-off mode is the split button's caption, which the drop-down handler sets
		/// before it recomputes totals.
		/// </summary>
		private string GetCurrentRoundOffValue()
		{
			try
			{
				return splitRoundOffButton.Text;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Stores the chosen round-off mode as the button caption, then finds the Total and
		/// Narration headers in row 1. For each data row it sums the rounded cells between
		/// Narration and round-off. numberUtility splits that sum into a new total and a round-off
		/// amount, both are written back, and the totals are summed into the amount label.
		/// </summary>
		private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				string roundOffValueText = e.ClickedItem.Text;
				this.splitRoundOffButton.Text = roundOffValueText;

				// Set Round Off and Total Column Index
				int columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						// The header scan is zero-based, so i + 1 is the one-based column.
						// Round-off is the column just before Total: Total found at i = 20 gives
						// total column 21 and round-off column 20.
						this.totalColumnIndex = i + 1;
						this.roundOffColumnIndex = i;
					}

					if ("Narration".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.narrationColumnIndex = i + 1;
					}
				}

				// A header index still at -1 means the header was not found, so recalculation
				// stops with a message.
				if (this.totalColumnIndex == -1)
				{
					string message = "Total column does not exists.";
					ShowErrorMessage(message, true);
					return;
				}

				if (this.roundOffColumnIndex == -1)
				{
					string message = "RoundOff column does not exists.";
					ShowErrorMessage(message, true);
					return;
				}

				if (this.narrationColumnIndex == -1)
				{
					string message = "Narration column does not exists.";
					ShowErrorMessage(message, true);
					return;
				}


				// Get Current Sheet Row Count
				int rowCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();


				decimal totalAmount = 0;

				int startIndexRow = this.actualDataStartRow;


				// Rows run from actualDataStartRow to the last used row, inclusive. The loop stops
				// at the first fully blank row, so rows after a gap are not recomputed.
				for (int i = startIndexRow; i < rowCount + 1; i++)
				{
					// Exit if the Row is blank.
					if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
					{
						break;
					}

					// With Narration in column 8 and round-off in column 20, columns 9 to 19 are
					// summed. Each cell passes through RoundingCellValue, which may rewrite it to
					// two decimals.
					decimal rowTotal = 0M;
					// The sum runs from the column after Narration up to, but not including, round-off.
					for (int j = this.narrationColumnIndex + 1; j < this.roundOffColumnIndex; j++)
					{
						// Rounding Cell Value
						decimal cellInputValue = RoundingCellValue(i, j);

						rowTotal = rowTotal + cellInputValue;
					}

					// The total and round-off amount depend on the current mode and the row sum.
					this.numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), rowTotal, out decimal newTotalValue, out decimal roundOffValue);

					this.purchaseSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].Value = newTotalValue.ToString();
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);

					this.purchaseSpreadSheet.ActiveSheet.Range[i, this.roundOffColumnIndex].Value = roundOffValue.ToString();
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.roundOffColumnIndex);

					// The grand total is read back from the cell text, and rows whose total does
					// not parse are skipped.
					if (decimal.TryParse(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].Value, out decimal inputValue))
					{
						totalAmount += inputValue;
					}
				}

				// The grand total is formatted by stringUtility before it is shown.
				var localConversion = this.stringUtility.GetLocalCurrencyData(totalAmount);
				lblTotalAmount.Text = "Total Amount: " + localConversion;
			}
			catch (Exception ex)
			{
				string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Offers to save only when uiHelper reports unsaved data for the given header and data
		/// rows. Choosing No lets the form close without saving. If the save fails after Yes,
		/// closing is cancelled. If an exception occurs, it is shown and the form still closes.
		/// </summary>
		private void Gstr2APurchaseForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (this.uiHelper.HasWorkSheetUnSavedData(this.purchaseSpreadSheet, this.actualDataStartRow - 2, this.actualDataStartRow))
				{
					// Save Data
					if (System.Windows.Forms.DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
					{
						if (this.uiHelper.SaveXlsxFile(this.purchaseSpreadSheet))
						{
							ShowSuccessMessage("File is saved successfully.");
						}
						else
						{
							e.Cancel = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				string message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
		{
			try
			{
				// Mirrors the checkbox into doRunTimeChecks, which other code reads.
				this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
			}
			catch (Exception ex)
			{
				string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Gets or sets the name of the action.
		/// </summary>
		/// <value>The name of the action.</value>
		public string ActionName { get; set; }

		/// <summary>
		/// Gets or sets the total records count.
		/// </summary>
		/// <value>The total records count.</value>
		public int TotalRecordsCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is full message.
		/// </summary>
		/// <value><c>true</c> if this instance is full message; otherwise, <c>false</c>.</value>
		public bool IsFullMessage { get; set; }

		/// <summary>
		/// Increases the progress bar value.
		/// </summary>
		private void IncrementProgressBarValue(int value)
		{
			// Errors are logged with the message only and then swallowed, so a progress update
			// cannot stop the running operation.
			try
			{
				this.progressBar.Value += value;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Resets the progress bar value.
		/// </summary>
		private void ResetProgressBarValue(string actionName)
		{
			try
			{
				// A blank action name keeps the previous ActionName.
				if (!string.IsNullOrWhiteSpace(actionName))
				{
					this.ActionName = actionName;
				}

				this.progressBar.Value = 0;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Supplies the progress bar text. In full-message mode only the action name is shown.
		/// Otherwise it shows, for example, "Import: 40 out of 100 records are processed.", and
		/// adds "Refreshing.." once the value reaches the total.
		/// </summary>
		private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
		{
			try
			{
				if (this.IsFullMessage)
				{
					e.Text = this.ActionName;
				}
				else if (this.progressBar.Value < this.TotalRecordsCount)
				{
					e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
				}
				else
				{
					e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
				}

				// Marks the event handled so the text set here is used.
				e.Handled = true;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
			}
		}

		private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
		{
			try
			{
				// The name, count and mode are set before the value is reset. Text built from a
				// value change then uses the new action.
				this.ActionName = actionName;
				this.TotalRecordsCount = totalRecordsCount;
				this.IsFullMessage = isFullMessage;

				// Maximum equals the record count, so incrementing once per record fills the bar.
				this.progressBar.Maximum = totalRecordsCount;
				this.progressBar.Value = 0;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		private void ResetProgressBar()
		{
			try
			{
				// Full-message mode makes the bar show only "No Action In Progress."
				this.IsFullMessage = true;

				this.ResetProgressBarValue("No Action In Progress.");
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// Trims leading and trailing spaces in one column. Only "Supplier_Name" and
		/// "Invoice_Number" are recognised; any other name leaves the index at -1 and nothing
		/// changes.
		/// </summary>
		private void TrimColumnValues(string columnName)
		{
			try
			{
				// Skip if the sheet is blank
				var rowCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
				if (rowCount == 0)
				{
					return;
				}

				// Skip if no column name is given
				if (string.IsNullOrWhiteSpace(columnName))
				{
					return;
				}

				// Get Given Column Index
				var columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

				int columnIndex = -1;
				for (int i = 0; i < columnCount; i++)
				{
					if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						columnIndex = i + 1;
						break;
					}

					if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						columnIndex = i + 1;
						break;
					}
				}

				// Check If Given Column Exists
				if (columnIndex != -1)
				{
					// Get Current Sheet Row Count
					var rowsCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;

					var startIndexRow = this.actualDataStartRow;
					// Rows run from actualDataStartRow up to the grid row count and stop at the
					// first fully blank row.
					for (int i = startIndexRow; i < rowsCount + 1; i++)
					{
						// Exit if the Row is blank.
						if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
						{
							break;
						}

						var cellValue = purchaseSpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;

						if (cellValue != null)
						{
							// The trimmed display text is written back as the cell value, so the
							// cell holds its displayed form.
							purchaseSpreadSheet.ActiveSheet.Range[i, columnIndex].Value = cellValue.Trim();
							purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				string message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message, false);
			}
		}

		/// <summary>
		/// Returns true for blank text or text with no ".". Otherwise it counts the characters
		/// after the first ".": "12.5" has 1 and passes, "12.345" has 3 and fails.
		/// </summary>
		private bool HasValidDecimal(string s)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
				{
					return true;
				}

				return ((s.Length - s.IndexOf(".") - 1) <= 2);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Checks the cell twice, first its raw value and then its display text. Each time, a
		/// parsable number with more than two decimals is rounded away from zero and written back,
		/// so "2.345" becomes 2.35 and "-2.345" becomes -2.35.
		/// </summary>
		private decimal RoundingCellValue(int rowIndex, int columnIndex)
		{
			try
			{
				decimal cellValue = 0;

				var inputValue = this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
				// A raw value that does not parse leaves cellValue at 0.
				if (decimal.TryParse(inputValue, out cellValue) && !HasValidDecimal(inputValue))
				{
					cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
					this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
				}

				var displayText = this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
				// If the display text is not a number, the result from the raw value is kept.
				if (!decimal.TryParse(displayText, out _))
				{
					return cellValue;
				}
				// A numeric display text replaces the raw-value result, so what the grid shows
				// decides the returned amount.
				if (decimal.TryParse(displayText, out cellValue) && !HasValidDecimal(displayText))
				{
					cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
					this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
				}

				// When the display text isn't a number, the value from the raw value check is
				// returned above.
				return cellValue;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Checks the status column for the row span that ResultDataTable covers, starting at
		/// actualDataStartRow. Only the exact, case-sensitive text "Failed" counts.
		/// </summary>
		private bool HasAnyFailedRecords()
		{
			try
			{
				bool hasAnyFailedRecords = false;
				for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
				{
					var status = purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
					{
						hasAnyFailedRecords = true;
					}
				}

				return hasAnyFailedRecords;
			}
			catch (Exception ex)
			{
				var message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				throw;
			}
		}

		/// <summary>
		/// Keeps only failed rows and reloads them. Rows with a non-blank status other than
		/// "Failed" are deleted, while rows with a blank status stay.
		/// </summary>
		private void ReloadFailedEntries()
		{
			try
			{
				if (!this.HasAnyFailedRecords())
				{
					ShowSuccessMessage("There are no Failed records in Sheet.");
					this.triggeredFailedLoadEntries = false;
					return;
				}

				for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
				{
					var status = purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
					{
						purchaseSpreadSheet.ActiveSheet.DeleteRow(i);
						// Deleting moves the next row up into index i, so the index steps back to
						// check it.
						i--;
					}
				}

				string folderPath = Path.Combine(AppDataFolder, "Input");
				// The copy is saved under AppDataFolder\Input with a name built from the current
				// day, month, year, hours, minutes and seconds.
				string timestamp = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
				folderPath = Path.Combine(folderPath, timestamp);
				purchaseSpreadSheet.Workbook.SaveAs(folderPath);
				// Reopening the saved copy fires the workbook-loaded handler. That handler sees
				// triggeredFailedLoadEntries and skips LoadGSTR2AFile.
				purchaseSpreadSheet.Open(folderPath);
			}
			catch (Exception ex)
			{
				var message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				throw;
			}
		}

		private void LoadFailedEntries()
		{
			try
			{
				// The flag must be set before ReloadFailedEntries, because the reopen inside it
				// triggers the loaded handler that reads the flag. On error the flag is cleared
				// and the exception rethrown.
				this.triggeredFailedLoadEntries = true;
				ReloadFailedEntries();
			}
			catch (Exception ex)
			{
				this.triggeredFailedLoadEntries = false;
				_logger.Error("Exception while handling load failed entries event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Reads the GSTR-2A file named in the settings and takes its "B2B" table. Row 4 is the
		/// column header row; where a cell there is blank, the value in row 3 above it is used. The
		/// first four rows are then removed, and the header row becomes the DataColumn names before
		/// it is removed too.
		/// </summary>
		private DataTable ReadGSTR2ASheet()
		{
			try
			{
				DataTable newTable = null;

				ExcelDataHelper excelDataHelper = new ExcelDataHelper();

				DataSet resultDataSet = excelDataHelper.ReadExcelData(GSTR2ASetting.GSTR2AFilePath, true);
				if (resultDataSet != null && resultDataSet.Tables.Count > 0 && resultDataSet.Tables.Contains("B2B"))
				{
					newTable = resultDataSet.Tables["B2B"];
				}

				// Combine Header and Merge Header Column
				if (newTable.Rows.Count >= 4)
				{
					int columnCount = newTable.Columns.Count;
					DataRow dataRow = newTable.Rows[4];
					DataRow dataRowMerge = newTable.Rows[3];
					for (int i = 0; i < columnCount; i++)
					{
						if (string.IsNullOrWhiteSpace(dataRow[i].ToString()) && string.IsNullOrWhiteSpace(dataRowMerge[i].ToString()))
						{
							// A column blank in both rows is only logged, with a one-based number.
							// Column index 0 is reported as column 1.
							_logger.Warn(string.Format("{0} column header is blank.", i + 1));
						}
						else if (string.IsNullOrWhiteSpace(dataRow[i].ToString()))
						{
							dataRow[i] = dataRowMerge[i].ToString();
						}
					}

					for (int i = 0; i < 4; i++)
					{
						newTable.Rows.RemoveAt(0);
					}
				}

				if (newTable.Rows.Count > 0)
				{
					DataRow dataRow = newTable.Rows[0];
					foreach (DataColumn col in newTable.Columns)
					{
						// DataColumn names must be unique in a DataTable, so repeated header texts
						// throw here, which is logged and rethrown.
						col.ColumnName = dataRow[col].ToString();
					}
					newTable.Rows.RemoveAt(0);
				}

				return newTable;
			}
			catch (Exception ex)
			{
				_logger.Error("Excpetion while reading GSTR 2A sheet. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Scans the row 1 headers and stores the one-based index of each known column in its
		/// field. Headers not found leave their field unchanged. A repeated header keeps the last
		/// match, and round-off is again the column before Total.
		/// </summary>
		private void SetColumnIndex()
		{
			try
			{
				var columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Supplier_GSTIN".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.supplierGstInColumnIndex = i + 1;
					}

					if ("Supplier_Name".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.supplierNameColumnIndex = i + 1;
					}

					if ("Invoice_Date".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.invoiceDateColumnIndex = i + 1;
					}

					if ("Invoice_Number".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.invoiceNumberColumnIndex = i + 1;
					}

					if ("Place_of_Supply".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.placeOfSupplyColumnIndex = i + 1;
					}
					if ("Trade/Legal name of the Supplier".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.tradeLegalNameoftheSupplierIndex = i + 1;
					}
					if ("Status".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.statusColumnIndex = i + 1;
					}

					if ("StatusComments".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.statusCommentsColumnIndex = i + 1;
					}
					if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						this.totalColumnIndex = i + 1;
						this.roundOffColumnIndex = i;
					}


				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting column index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// With a default row count of 100, a 250-row table gives 260 and a 50-row table gives 100.
		/// A null table gives the default.
		/// </summary>
		private int GetMaxRowCount(DataTable dt)
		{
			try
			{
				if (dt != null && dt.Rows.Count > this.purchaseSpreadSheet.DefaultRowCount)
				{
					// Allow Additional 10 Rows
					return dt.Rows.Count + 10;
				}
				else
				{
					return this.purchaseSpreadSheet.DefaultRowCount;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void SetSheetMaxRowCount(DataTable dt)
		{
			try
			{
				if (this.purchaseSpreadSheet.Workbook != null && this.purchaseSpreadSheet.Workbook.Worksheets != null && this.purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
				{
					// The row count is set both on the grid of the first worksheet, looked up by
					// name, and on the active grid.
					var activeSheet = this.purchaseSpreadSheet.Workbook.Worksheets[0];

					var rowCount = GetMaxRowCount(dt);
					this.purchaseSpreadSheet.GridCollection[activeSheet.Name].RowCount = rowCount;
					this.purchaseSpreadSheet.ActiveGrid.RowCount = rowCount;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
	}
}
