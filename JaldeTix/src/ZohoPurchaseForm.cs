/*
 * Lets the user fill a Syncfusion spreadsheet of purchase bills, check it, and upload each row to
 * Zoho as a bill. On load the form fetches tax, purchase, expense, rounding-off and contact
 * ledgers into ledgersMap, builds supplier-name and GSTIN lookups, fills the sheet's dropdowns and
 * opens either the organisation's saved template or the base template. Verify fills a default
 * voucher type and then validates. Upload validates the sheet into ResultDataTable, saves and
 * clears the template, then runs the validator, the optional preprocessor and the Zoho call on
 * each row, writes each row's status back into the sheet and exports the results as a CSV file.
 * The column index fields stay at -1 until a header scan finds their column.
 */
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZohoBusinessLayer;
using ZohoResponseEntity;

namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
	{
		private PreProcessorLoader.Interface.IPreProcessorLoader PreProcessorLoader;
		/// <summary>
		/// Optional: when it is null, the upload loop skips preprocessing and sends each row as it
		/// stands.
		/// </summary>
		private PreProcessorUploader.Interface.IPreProcessorUploader PreProcessorUploader;
		/// <summary>
		/// Called on every result row during upload, before that row's Status is read, so it can
		/// decide which rows go on to be uploaded.
		/// </summary>
		private PreProcessorUploader.Validator.Interface.IValidator Validator;
		private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
		private global::Utility.Interface.IFileUtility fileUtility;
		private global::Utility.Interface.IStringUtility stringUtility;
		private global::Utility.Interface.INumberUtility numberUtility;
		private JaldeTix.Helper.Interface.IUIHelper uiHelper;
		private bool doRunTimeChecks;
		private bool copyPasteEventTriggered;
		private bool cellValueChangedEventTriggered;
		/// <summary>
		/// Cache for AppDataFolder, built on the first read.
		/// </summary>
		private string _appDataFolder;
		/// <summary>
		/// Holds whichever path CsvTemplateFilePath chose on its last read.
		/// </summary>
		private string _csvTemplatePath;

		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseSpreadSheet;
		private SfButton btnVerify;
		private SfButton btnUpload;
		private Label lblTotalAmount;
		private Label lblTotalRecord;
		private ToggleButton toggleResetButton;
		private SplitButton splitRoundOffButton;
		private toolstripitem tsiRoundUp;
		private toolstripitem tsiRoundDown;
		private toolstripitem tsiRoundOff;
		private toolstripitem tsiNoRounding;
		private SpreadsheetRibbon purchaseSpreadsheetRibbon;
		private CheckBoxAdv cbRunTimeChecks;
		private ProgressBarAdv progressBar;
		private toolstripitem tsiLoadFailedEntries;
		private SplitButton splitGenericActoions;
		private toolstripitem tsiLoadFailEntries;
		private toolstripitem tsiRefreshLedgers;
		private toolstripitem tsiSetSupplierDetailFromGSTIN;

		/// <summary>
		/// Column indexes are 1-based sheet columns once a header scan finds them (the 0-based
		/// header position plus one); -1 means the column has not been found.
		/// </summary>
		private int voucherTypeColumnIndex = -1;
		private int invoiceDateColumnIndex = -1;
		private int invoiceNumberColumnIndex = -1;
		private int supplierNameColumnIndex = -1;
		private int statusColumnIndex = -1;
		private int statusCommentsColumnIndex = -1;
		private int totalColumnIndex = -1;
		private int narrationColumnIndex = -1;
		/// <summary>
		/// Holds the column just left of Total. ResetStatusColumnBackColor stores the 0-based index
		/// of Total here, which equals the 1-based number of the column before it.
		/// </summary>
		private int roundOffColumnIndex = -1;
		private int purchaseChildVoucherTypeColumnIndex = -1;
		private int supplierGstInColumnIndex = -1;
		private int placeOfSupplyColumnIndex = -1;

		/// <summary>
		/// When this holds exactly one entry, SetDefaultVoucherType writes it into every blank
		/// voucher-type cell. PopulatePurchaseChildVoucherTypes puts "Purchase" here when the list
		/// is empty.
		/// </summary>
		private List<string> purchaseChildVoucherTypes = new List<string> ();

		/// <summary>
		/// First sheet row that holds data. Headers are read from Rows[1], the second sheet row,
		/// and template clearing starts here so the header rows are kept.
		/// </summary>
		private int actualDataStartRow = 3;

		/// <summary>
		/// Keyed by ledger group ("TaxLedger", "PurchaseLedger", "PurchasePartyNameLedgers" and so
		/// on). PopulateRequiredLedgers fetches only the keys that are missing, and
		/// ClearRequiredLedgers removes them so they are fetched again.
		/// </summary>
		private Dictionary<string, List<BusinessEntity.Ledger>> ledgersMap = new Dictionary<string, List<BusinessEntity.Ledger>>();

		/// <summary>
		/// Filled by validation from the sheet. Its rows are matched to sheet rows by position: row
		/// n of the table is written back to sheet row actualDataStartRow + n.
		/// </summary>
		private System.Data.DataTable ResultDataTable = new System.Data.DataTable();

		private List<string> invalidInputPurchasePartyNameLedgers = new List<string>();

		private List<string> invalidInputPurchaseLedgers = new List<string>();

		private List<string> invalidInputTaxLedgers = new List<string>();

		private List<string> invalidInputExpenseLedgers = new List<string>();

		private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
		/// <summary>
		/// Built by SetGstInToSupplierNameMap from contacts that have both a name and a GSTIN. For
		/// duplicate names or GSTINs, the ledger seen last wins.
		/// </summary>
		private Dictionary<string, BusinessEntity.Ledger> SupplierNameToGSTINMap = new Dictionary<string, BusinessEntity.Ledger>();
		private Dictionary<string, BusinessEntity.Ledger> GSTINToSupplierMap = new Dictionary<string, BusinessEntity.Ledger>();
		/// <summary>
		/// Passed to every Zoho business-layer call. Its OrganizationId picks the per-organisation
		/// template folder.
		/// </summary>
		public BusinessEntity.Interface.IZohoConfiguration ZohoConfiguration { get; set; }

		private List<BusinessEntity.PurchaseEntity> PurchaseEntities = new List<BusinessEntity.PurchaseEntity>();

		/// <summary>
		/// InitializeComponent runs first so the spreadsheet and buttons exist. The ledger map is
		/// taken from the entity metadata, so ledger groups it already holds are not fetched again
		/// when the form loads.
		/// </summary>
		public ZohoPurchaseForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata, BusinessEntity.Interface.IZohoConfiguration zohoConfiguration)
		{
			InitializeComponent();
			ZohoConfiguration = zohoConfiguration;
			this.fileUtility = fileUtility;
			this.stringUtility = new global::Utility.StringUtility();
			this.numberUtility= new global::Utility.NumberUtility();
			this.uiHelper = uiHelper;
			EntityMetadata = entityMetadata;
			EntityMetadata.TransactionType = "PURCHASE";
			ledgersMap = EntityMetadata.Ledgers;
		}

		/// <summary>
		/// Chains to the main constructor, then keeps the given purchase entities.
		/// </summary>
		public ZohoPurchaseForm( global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata, List<BusinessEntity.PurchaseEntity> purchaseEntities, BusinessEntity.Interface.IZohoConfiguration zohoConfiguration) : this( fileUtility, uiHelper, entityMetadata, zohoConfiguration)
		{
			PurchaseEntities = purchaseEntities;
		}

		/// <summary>
		/// Resolved on the first read: the roaming application-data folder plus the app's own
		/// subfolder. Later reads return the cached value.
		/// </summary>
		private string AppDataFolder
		{
			get
			{
				if(string.IsNullOrWhiteSpace(_appDataFolder))
				{
					_appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					_appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
					return _appDataFolder;
				}
				return _appDataFolder;
			}
		}

		/// <summary>
		/// Template that ships with the app. It is the fallback whenever no organisation template
		/// is used.
		/// </summary>
		private string BaseCsvTemplateFilePath
		{
			get
			{
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\Zoho\PurchaseSheet.xlsx");
            }
        }

        /// <summary>
        /// Worked out again on every read. With the reset toggle Active it returns the
        /// organisation's saved Purchase.xlsx if that file exists, otherwise the base template.
        /// With the toggle in any other state it always returns the base template.
        /// </summary>
        private string CsvTemplateFilePath
		{
			get
			{
				if (this.toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
				{
					if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
					{
						_csvTemplatePath = CompanyTemplateFilePath;
					}
					else
					{
						_csvTemplatePath = BaseCsvTemplateFilePath;
                    }
				}	
				else
				{
					_csvTemplatePath = BaseCsvTemplateFilePath;
				}
				return _csvTemplatePath;
			}
		}

		/// <summary>
		/// Returns an empty string when there is no configuration or no OrganizationId, and logs a
		/// warning in each case. Otherwise it returns
		/// AppDataFolder\Template\Zoho\&lt;OrganizationId&gt;.
		/// </summary>
		private string CompanyTemplateFolderPath
		{
			get
			{
                if (ZohoConfiguration == null)
                {
					_logger.Warn("ZohoConfiguration is null while finding company template folder path.");
					return string.Empty;
                }	
				if(string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
				{
					_logger.Warn("OrganizationId is null, empty or whitespace while finding company template folder path.");
					return string.Empty;
                }
				return Path.Combine(AppDataFolder, "Template", "Zoho", ZohoConfiguration.OrganizationId);
            }
        }

		/// <summary>
		/// When the folder path is empty, Path.Combine yields just "Purchase.xlsx".
		/// </summary>
		private string CompanyTemplateFilePath
		{
			get
			{
				return Path.Combine(CompanyTemplateFolderPath, "Purchase.xlsx");
			}
		}

		/// <summary>
		/// Acts only when exactly one voucher type is known. It finds the "Voucher_Type" header and
		/// stores its 1-based column. It then walks data rows from row 3 until the first fully
		/// blank row, filling each empty voucher cell with that type. For example, with types
		/// ["Purchase"] and the header at 0-based position 4, column 5 of each non-blank row gets
		/// "Purchase" when it is empty.
		/// </summary>
		private void SetDefaultVoucherType()
		{
			try
			{
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() == 1)
                {
					string defaultVoucherType = purchaseChildVoucherTypes[0];

                    int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        // Number of columns in the used range's second row; the header scan and
                        // the blank-row check cover only this many columns.
                        int lastcol = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < lastcol; i++)
                        {
                            if ("Voucher_Type".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                // The index is not reset before the scan, so if the header is
                                // missing, a column found by an earlier call is still used.
                                this.purchaseChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        // The bound rowCount + 1 makes the last grid row inclusive. A fully blank
                        // row ends the walk early, so values are not written past the data.
                        for (int j = this.actualDataStartRow; j < rowCount + 1; j++)
                        {
                            if (this.purchaseSpreadSheet.ActiveSheet.Range[j, 1, j, lastcol].IsBlank)
                            {
                                break;
                            }
                            if (this.purchaseChildVoucherTypeColumnIndex != -1 && 
								string.IsNullOrWhiteSpace(this.purchaseSpreadSheet.ActiveSheet.Range[j, this.purchaseChildVoucherTypeColumnIndex].Value))
                            {
								this.purchaseSpreadSheet.ActiveSheet.Range[j, this.purchaseChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
								// The value is written to the sheet model. Invalidating the cell
								// makes the grid redraw it with the new text.
								this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(j, this.purchaseChildVoucherTypeColumnIndex);
							}
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				_logger.Error("Exception while setting default voucher type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Guarantees at least one voucher type. Because the default list holds a single entry,
		/// SetDefaultVoucherType is active by default.
		/// </summary>
		private void PopulatePurchaseChildVoucherTypes()
		{
			try
			{
				if(purchaseChildVoucherTypes == null || purchaseChildVoucherTypes.Count == 0)
				{
					purchaseChildVoucherTypes = new List<string>()
					{
						"Purchase"
					};
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating purchase child voucher types. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
		/// <summary>
		/// The order matters. The template is cleared before it is opened, so the sheet starts with
		/// headers only. Ledgers are fetched before the GSTIN maps and dropdowns, which read
		/// ledgersMap. Voucher types are filled before their dropdown. Any failure is logged and
		/// shown with the generic error text.
		/// </summary>
		private void PurchaseForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Hooks an application-wide handler so unhandled UI-thread exceptions show a
				// message instead of ending the app.
				Application.ThreadException += PurchaseFormExceptionHandlingMethod;
				this.Text = "Zoho - Purchase";
				this.purchaseSpreadSheet.AllowFiltering = true;
				this.purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
				this.purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
				this.purchaseSpreadSheet.ActiveGrid.ShowComment = true;
				this.purchaseSpreadSheet.HistoryManager.Enabled = true;
				this.cbRunTimeChecks.Checked = false;
				this.purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
				// Uses the path CsvTemplateFilePath resolves now, and the current grid's row
				// count, to decide how many rows to blank.
				ClearTemplateFile();
                PopulateRequiredLedgers();
				SetGstInToSupplierNameMap();
                PopulatePurchaseChildVoucherTypes();

                SetPurchaseChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
				SetExpenseDropdownValues();
				SetRoundingOffDropdownValues();
				SetSupplierNameDropdownValues();
				SetPurchaseLedgerNameDropdownValues();

				SetPreProcessors();

				ResetProgressBar();
                // Opened last so the file on disk already has its data rows cleared.
                this.purchaseSpreadSheet.Open(CsvTemplateFilePath);
			}
			catch (Exception ex)
			{
				var errorMessage = "Exception while loading the Purchase form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(errorMessage);
				ShowErrorMessage(errorMessage);
			}
		}

		/// <summary>
		/// Static handler for unhandled UI-thread exceptions. It shows only the generic support
		/// text. If showing the box fails, that failure is logged and not rethrown.
		/// </summary>
		private static void PurchaseFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
		{
			try
			{
				MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				_logger.Error("Exceotion while handling application level exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// The default voucher type is filled first so validation sees those cells as set. Header
		/// errors (a blank or duplicate column name) are shown to the user in detail; any other
		/// error gets the generic text.
		/// </summary>
		private void btnVerify_Click(object sender, EventArgs e)
		{
			try
			{
				SetDefaultVoucherType();
				PopulateResultDataTableAndValidateData(true);
            }
			catch(global::Utility.ExceptionHelper.BlankColumnNameException ex)
			{
				_logger.Error($"Blank column exist in input data table. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
				_logger.Error($"Duplicate column exist in input data table. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
			{
				var errorMessage = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(errorMessage);
				ShowErrorMessage(errorMessage);
			}
		}

		/// <summary>
		/// Opens the template with XlsIO, wipes every worksheet after the first, and clears the
		/// first sheet from actualDataStartRow down, then saves the file in place. Header rows and
		/// sheet structure are kept. For example, with a grid of 50 rows and 12 used columns, it
		/// clears rows 3 to 50 across columns 1 to 12. It does nothing when the file is missing,
		/// and it logs and rethrows any error.
		/// </summary>
		private void ClearTemplateFile(string templateFilePath = null)
		{
            try
            {
				templateFilePath = templateFilePath ?? CsvTemplateFilePath;
				if(fileUtility.IsFileExists(templateFilePath))
				{
					using (ExcelEngine excelEngine = new ExcelEngine())
					{
						IApplication application = excelEngine.Excel;
						application.DefaultVersion = ExcelVersion.Excel2016;
						application.Workbooks.Add(templateFilePath);
						IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
						for (int index = 1; index < workbook.Worksheets.Count; index++)
						{
                            workbook.Worksheets[index].Clear();
						}
                        int lastColumn = worksheet.UsedRange.Columns.Count();
						// The row bound comes from the on-screen grid, not from the workbook being
						// cleared.
						int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                        worksheet.Range[actualDataStartRow, 1, rowCount, lastColumn].Clear();
                        workbook.SaveAs(templateFilePath);
                    }
				}
            }
			catch(Exception ex) 
			{
				_logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
            }
        }

		/// <summary>
		/// Finds the Status and Total headers, then gives each status cell that is not "Failed" the
		/// fill colour of the cell just left of Total. This removes the green shown after an upload
		/// and keeps the red on failures. For example, Total at 0-based position 9 gives
		/// totalColumnIndex 10 and roundOffColumnIndex 9.
		/// </summary>
		private void ResetStatusColumnBackColor()
		{
			try
			{
                // An empty used range has no header row to scan, so the method returns at once.
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int lastcol = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < lastcol; i++)
                {
                    if ("Status".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }

                if (statusColumnIndex != -1 && this.roundOffColumnIndex != -1)
                {
                    for (int j = this.actualDataStartRow; j < rowCount - 1; j++)
                    {
                        if (!"Failed".Equals(this.purchaseSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].DisplayText))
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].CellStyle.Color = this.purchaseSpreadSheet.ActiveSheet.Range[j, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
            
		}

		/// <summary>
		/// Keeps the user's entries as the organisation template, then blanks that file's data rows
		/// so it keeps headers and formatting only. Errors are logged and not rethrown, so a
		/// template problem does not stop the upload.
		/// </summary>
		private void SaveAndClearTemplateFile()
		{
            try
            {
                SaveTemplateFile();
                ClearTemplateFile(CompanyTemplateFilePath);
            }
			catch(Exception ex)
			{
				_logger.Error("Exception while saving and clearing template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
			}
        }

		/// <summary>
		/// The folder is created first because SaveAs needs it to exist. Failures are only logged,
		/// so the clearing step in SaveAndClearTemplateFile still runs.
		/// </summary>
		private void SaveTemplateFile()
		{
			try
			{
				fileUtility.CreateFolder(CompanyTemplateFolderPath);
				purchaseSpreadSheet.SaveAs(CompanyTemplateFilePath);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// Validates and builds ResultDataTable, saves the template, then handles rows one at a
		/// time: validate, skip if not "NotStarted", preprocess, upload. Afterwards it writes
		/// statuses into the sheet, exports the table as a CSV file and offers to open it.
		/// </summary>
		private void btnUpload_Click(object sender, EventArgs e)
		{
			try 
			{
				var isInputDataValid = PopulateResultDataTableAndValidateData(false);
				if (!isInputDataValid)
				{
					return;
				}
				if (ResultDataTable.Rows.Count == 0)
				{
					ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
					return;
				}
				ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
				SaveAndClearTemplateFile();
				string processLogPath = Path.Combine(AppDataFolder, "Output");
				// The name is the local time as day-month-year_hour-minute-second, so each run
				// writes a new file.
				string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
				processLogPath = Path.Combine(processLogPath, fileName);
				int rowNumber = 1;
				// The table is read in order, which keeps rows aligned with the sheet rows
				// PopulateUploadStatusDetails writes to.
				foreach (DataRow row in ResultDataTable.Rows)
				{
					_logger.Info($"*****************START PROCESSING ROW #{rowNumber}***********************");
					Validator.Validate(row, EntityMetadata);
					// The validator may change Status. A skipped row leaves rowNumber and the
					// progress bar unchanged, so logged row numbers count processed rows only.
					if (!"NotStarted".Equals(row["Status"].ToString()))
					{
						_logger.Info($"*****************ROW #{rowNumber} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
						continue;
					}

					if (PreProcessorUploader != null)
					{
						_logger.Info("Start Preprocessing the row.");
						PreProcessorUploader.Process(row);
						_logger.Info("Successfull preprocessed the row.");
					}
					// Upload records failures on the row instead of throwing, so one failing bill
					// does not stop the rest.
					Upload(row);
					IncrementProgressBarValue(1);
					_logger.Info($"*****************END PROCESSING ROW #{rowNumber}***********************");
					rowNumber++;
				}

				int success, failed;
				// Writes each row's outcome into the sheet before the CSV file is exported.
				PopulateUploadStatusDetails(out success, out failed);

				ResetProgressBar();
				Guid guid = Guid.NewGuid();
				uiHelper.Export(processLogPath, ResultDataTable);
				var result = MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + processLogPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					// Opens the CSV file with the program the system associates with that file
					// type.
					System.Diagnostics.Process.Start(processLogPath);
				}
			}
			catch (global::Utility.ExceptionHelper.BlankColumnNameException ex)
			{
				_logger.Error($"Blank column exist in input data table. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
				ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
			}
			catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
			{
				_logger.Error($"Duplicate column exist in input data table. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
				ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
			}
			catch (Exception ex)
			{
				var errorMessage = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(errorMessage);
				ShowErrorMessage(errorMessage);
			}
		}

		/// <summary>
		/// Copies Status and StatusComments from each result row into the sheet, starting at
		/// actualDataStartRow. A status cell gets a red fill when it says "Failed" and green
		/// otherwise, with white centred text. Any status other than "Failed" counts as a success.
		/// For example, rows Success, Failed, Success fill sheet rows 3 to 5 and give success 2 and
		/// failed 1. Both column indexes must point at real columns before this runs.
		/// </summary>
		private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
		{
			try
			{

				int statusRowIndex = actualDataStartRow;
				successCount = 0;
				failedCount = 0;
				foreach(DataRow row in this.ResultDataTable.Rows)
				{
					var status = row["Status"].ToString();
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusColumnIndex].Value = status;
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
					this.purchaseSpreadSheet.ActiveSheet.Range[statusRowIndex, this.statusColumnIndex].CellStyle.FillPattern = (ExcelPattern)15;
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(statusRowIndex, this.statusColumnIndex);
					this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(statusRowIndex, this.statusCommentsColumnIndex);
					statusRowIndex++;
					if ("Failed".Equals(status))
					{
						failedCount++;
					}
					else
					{
						successCount++;
					}	
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating the upload status details. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Case-insensitive match on contact name; the first match is returned, or null when none
		/// matches. The "PurchasePartyNameLedgers" key must already be present, otherwise the
		/// dictionary lookup throws and the error is logged and rethrown.
		/// </summary>
		private BusinessEntity.Ledger GetPurchaseLedgerByName(string name)
		{
			try
			{
				return this.ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
			}
			catch (Exception ex)
			{
				string message = "Exception while getting purchase ledger for name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				throw;
			}
		}

		/// <summary>
		/// Creates a new Zoho invoice business object for each row. On any exception the row is
		/// marked "Failed" with the message in StatusComments, and nothing is rethrown.
		/// </summary>
		private void Upload(DataRow row)
		{
			try
			{
				ZohoBusinessLayer.Interface.IZohoInvoiceBl zohoInvoiceBl = new ZohoInvoiceBl();
                zohoInvoiceBl.CreateZohoBill(ZohoConfiguration, row);
			}
			catch (Exception ex)
			{
				string message = "Exception while uploading the data into Zoho. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
				row["StatusComments"] = message;
				row["Status"] = "Failed";
				_logger.Error(message);
			}
		}

		/// <summary>
		/// Only with showDetailException true does the user see the given text. Otherwise the
		/// generic support text is shown and the details exist only in the log.
		/// </summary>
		private void ShowErrorMessage(string message, bool showDetailException = false)
		{
			try
			{
				if (showDetailException)
				{
					MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void ShowSuccessMessage(string message)
		{
			MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Removes the six ledger groups this form fetches, so the next PopulateRequiredLedgers
		/// call loads them all again. Other keys in the map are left alone.
		/// </summary>
		private void ClearRequiredLedgers()
		{
			try
			{
				if (ledgersMap.ContainsKey("TaxLedger"))
				{
					ledgersMap.Remove("TaxLedger");
				}

				if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
				{
					ledgersMap.Remove("PurchaseAndExpenseLedger");
				}

				if (ledgersMap.ContainsKey("PurchaseLedger"))
				{
					ledgersMap.Remove("PurchaseLedger");
				}

                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap.Remove("PurchasePartyNameLedgers");
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
				{
					ledgersMap.Remove("ExpenseLedgers");
				}

				if (ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
				{
					ledgersMap.Remove("PurchaseRoundingOffLedgers");
				}

            }
			catch (Exception ex)
			{
				_logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
        /// <summary>
        /// Fills each of the six ledger groups only when its key is missing, with one
        /// business-layer call per group. Contacts are stored under "PurchasePartyNameLedgers", and
        /// the other-charges ledger serves as the rounding-off group. The first failing call stops
        /// the rest and is rethrown to Load.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                var zohoContactBl = new ZohoContactBl();
                var zohoLedgerBl = new ZohoLedgerBl();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = zohoLedgerBl.GetAllPurchaseTaxesLedgers(ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = zohoLedgerBl.GetPurchaseAndExpenseLedger(ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = zohoLedgerBl.GetPurchaseLedgers(ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = zohoContactBl.GetZohoContacts(ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = zohoLedgerBl.GetExpenseLedgers(ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = zohoLedgerBl.GetOtherChargesLedger(ZohoConfiguration);
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Rebuilds both lookups from scratch, from the contact list. Load fills that list first,
        /// so the fallback fetch here runs only when the key is still missing. A contact missing
        /// either a name or a GSTIN is left out. If two contacts share a GSTIN, the later one
        /// replaces the earlier one in GSTINToSupplierMap, while both names stay in the name map.
        /// </summary>
        private void SetGstInToSupplierNameMap()
		{
			try
			{
				this.SupplierNameToGSTINMap.Clear();
				this.GSTINToSupplierMap.Clear();
				BusinessLayer.ILedgerBL bl = new BusinessLayer.LedgerBL();
				if(!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
				{
					ledgersMap["PurchasePartyNameLedgers"] = bl.GetPurchaseLedgerForPartyName();
				}
				if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
				{
					foreach (var ledger in ledgersMap["PurchasePartyNameLedgers"])
					{
						if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
						{
							SupplierNameToGSTINMap[ledger.Name] = ledger;
							GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

	}
}
