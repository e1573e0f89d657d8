/*
 * Hosts a Windows Forms spreadsheet where ledgers brought over from QuickBooks are reviewed,
 * mapped to Tally parent groups and uploaded to Tally as master records. On load, the Excel
 * template is cleared and ledger lists are fetched. Hidden list sheets that feed the drop-downs
 * are written into the template file, and then the file is opened. The WorkbookLoaded handler
 * wires the cell events and, when ImportLedgers was passed in, fills one row per ledger. Verify
 * and Upload both save the sheet to a timestamped input file, let the pre-processor loader build
 * ResultDataTable from it, and mark problems as cell comments. Upload then builds an XML request
 * for each NotStarted row, sends it through the UI helper, writes every row's Status back to the
 * sheet and exports the table as CSV. Column positions come from matching header text in row 2 and
 * live in shared index fields, so handlers rescan the headers before they use them.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using QuickBooksBusinessLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.WinForms.Controls;
using System.Diagnostics;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using log4net;
using Utility.ExceptionHelper;
using Utility;
using Utility.Interface;

namespace JaldeTix.QBToTally
{
	public class QuickBooksTallyMasterDataImportForm : Form
	{
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IPreProcessorLoader PreProcessorLoader;

		private IPreProcessorUploader PreProcessorUploader;

		private IValidator Validator;

		private IEntityMetadata EntityMetadata;

		private IFileUtility fileUtility;

		private IStringUtility stringUtility;

		private INumberUtility numberUtility;

		private IUIHelper uiHelper;

		/// <summary>
		/// The column index fields are 1-based sheet columns, as used by Range[row, column]; -1
		/// means the header was not found. They are shared by every handler and are rewritten each
		/// time a header scan runs.
		/// </summary>
		private int tallyParentNameColumnIndex = -1;

		private int qbParentNameColumnIndex = -1;

		private int nameColumnIndex = -1;

		private int stateNameColumnIndex = -1;

		private int countryNameColumnIndex = -1;

		private int gstRegistrationTypeColumnIndex = -1;

		private int partyGstInColumnIndex = -1;

		private int isGstApplicableColumnIndex = -1;

		private int inventoryAffectedColumnIndex = -1;

		private int gstRateColumnIndex = -1;

		private int statusColumnIndex = -1;

		private int statusCommentsColumnIndex = -1;

		private int creditOpeningBalanceColumnIndex = -1;

		private int debitOpeningBalanceColumnIndex = -1;

		/// <summary>
		/// Cached by AppDataFolder after its first read, so the special-folder lookup and combine
		/// run once per form.
		/// </summary>
		private string _appDataFolder;

		/// <summary>
		/// Holds whichever path CsvTemplateFilePath chose last; it is written on every read of that
		/// property.
		/// </summary>
		private string _csvTemplatePath;

		/// <summary>
		/// Gates the per-cell checks in ActiveSheet_CellValueChanged, CopyPaste_Pasted and
		/// ActiveGrid_CurrentCellEndEdit. It is only changed by the checkbox handler, and the Load
		/// handler unchecks the box, so the checks start off.
		/// </summary>
		private bool doRunTimeChecks;

		/// <summary>
		/// True while CopyPaste_Pasted runs, so the CellValueChanged events raised by the paste
		/// itself return at once instead of validating each cell a second time.
		/// </summary>
		private bool copyPasteEventTriggered;

		/// <summary>
		/// Guards against re-entry. The checks in ActiveSheet_CellValueChanged write cells, such as
		/// the Country or rounded values, and those writes raise CellValueChanged again.
		/// </summary>
		private bool cellValueChangedEventTriggered;

		private CompanyMaster Company;

		/// <summary>
		/// Together with currentColumnValidationIndex, this is a 1-based cursor that lets each
		/// press of Show Val. Errors continue scanning for commented cells after the one found last
		/// time.
		/// </summary>
		private int currentRowValidationIndex = 1;

		private int currentColumnValidationIndex = 1;

		/// <summary>
		/// Data begins on sheet row 3. Row 2 holds the column headers, and the drop-down setters
		/// read it as actualDataStartRow - 1.
		/// </summary>
		private int actualDataStartRow = 3;

		/// <summary>
		/// Set by RemoveAlreadyAvailableLedgers before it reopens the workbook, so the
		/// WorkbookLoaded handler that the reopen raises does not write ImportLedgers onto the
		/// sheet again. The handler clears it afterwards.
		/// </summary>
		private bool removeAlreadyExistsLedgerCalled;

		/// <summary>
		/// Ledger lists keyed by names such as "AllGroupNames" and "ALL". The constructor takes it
		/// from EntityMetadata.Ledgers, and PopulateRequiredLedgers fills in any key that is
		/// absent.
		/// </summary>
		private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

		/// <summary>
		/// Handed to QbToTallyMasterDataPreProcessorLoader each time SetPreProcessors builds a new
		/// loader.
		/// </summary>
		private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();

		/// <summary>
		/// ValidationInputLedgers appends every Tally parent name on the sheet that is not a known
		/// group.
		/// </summary>
		private List<string> invalidInputParentNames = new List<string>();

		/// <summary>
		/// The table the pre-processor loader fills from the saved input file. Its rows are taken
		/// to match sheet rows in order from actualDataStartRow, which PopulateUploadStatusDetails,
		/// HasAnyFailedRecords and ReloadFailedEntries rely on.
		/// </summary>
		private DataTable ResultDataTable = new DataTable();

		/// <summary>
		/// QuickBooks parent name mapped to Tally parent name, loaded by PopulateParentLedgerMap
		/// from the UI helper's ledger map and used by ApplyLedgerMap. Lookups are exact-case, as
		/// the dictionary uses the default comparer.
		/// </summary>
		private Dictionary<string, string> qbTallyParentLedgerMap = new Dictionary<string, string>();

		/// <summary>
		/// Ledgers passed in by the second constructor. When the list is non-empty, the
		/// WorkbookLoaded handler writes it onto the sheet.
		/// </summary>
		public List<Ledger> ImportLedgers = new List<Ledger>();

		private IContainer components;

		private SpreadsheetRibbon masterDataSpreadsheetRibbon;

		private Spreadsheet masterDataSpreadSheet;

		private SfButton btnVerify;

		private SfButton btnUpload;

		private ProgressBarAdv progressBar;

		private Label lblTotalRecord;

		private ToggleButton toggleResetButton;

		private CheckBoxAdv cbRunTimeChecks;

		private SplitButton splitGenericActoions;

		private toolstripitem tsiLoadFailedEntries;

		private toolstripitem tsiViewParentMap;

		private toolstripitem tsiApplyParentMap;

		private toolstripitem tsiRemoveAlreadyAvailableLedgers;

		private SfButton btnShowValidationErrors;

		/// <summary>
		/// ActionName, TotalRecordsCount and IsFullMessage are set by ShowProgressBar and read by
		/// progressBar_ValueChanged to build the bar's text.
		/// </summary>
		public string ActionName { get; set; }

		public int TotalRecordsCount { get; set; }

		public bool IsFullMessage { get; set; }

		/// <summary>
		/// Assigned only by the second constructor; with the first constructor it stays
		/// default(DateTime).
		/// </summary>
		public DateTime OpeningBalanceDate { get; }

		/// <summary>
		/// Resolves the per-user roaming application-data folder plus the "PririRaApp" subfolder
		/// once, then returns the cached value.
		/// </summary>
		private string AppDataFolder
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_appDataFolder))
				{
					_appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					_appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
					return _appDataFolder;
				}
				return _appDataFolder;
			}
		}

		private string BaseCsvTemplateFilePath
		{
			get
			{
				// The base template that ships under the application folder; CsvTemplateFilePath
				// falls back to it.
				return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\QBToTallyMasterDataImportSheet.xlsx");
			}
		}

		private string CsvTemplateFilePath
		{
			get
			{
				// The toggle's Active state, labelled "Recent Format", prefers the company
				// template saved after the last upload when that file exists. The Inactive state,
				// "Default Format", always uses the base template.
				if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
				{
					if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
					{
						_csvTemplatePath = CompanyTemplateFilePath;
						return _csvTemplatePath;
					}
					_csvTemplatePath = BaseCsvTemplateFilePath;
					return _csvTemplatePath;
				}
				_csvTemplatePath = BaseCsvTemplateFilePath;
				return _csvTemplatePath;
			}
		}

		private string CompanyTemplateFolderPath
		{
			get
			{
				// Each guard returns an empty string rather than throwing, so callers that combine
				// or test this path get an empty value when no company is known.
				if (EntityMetadata == null)
				{
					_logger.Warn("Entity metadata is null while finding company template folder path.");
					return string.Empty;
				}
				if (EntityMetadata.Company == null)
				{
					_logger.Warn("Entity metadata's Company is null while finding company template folder path.");
					return string.Empty;
				}
				if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
				{
					_logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
					return string.Empty;
				}
				// The folder is keyed by the company's Guid, so each Tally company keeps its own
				// saved template.
				return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
			}
		}

		private string CompanyTemplateFilePath
		{
			get
			{
				if (EntityMetadata == null)
				{
					_logger.Warn("Entity metadata is null while finding company template folder path.");
					return string.Empty;
				}
				if (EntityMetadata.Company == null)
				{
					_logger.Warn("Entity metadata's Company is null while finding company template folder path.");
					return string.Empty;
				}
				if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
				{
					_logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
					return string.Empty;
				}
				// Goes through CompanyTemplateFolderPath, which repeats the same null checks, then
				// appends the fixed file name.
				return Path.Combine(CompanyTemplateFolderPath, "QbToTallyMasterDataImportSheet.xlsx");
			}
		}

		/// <summary>
		/// Both constructors need a non-null entityMetadata, because its Company, TransactionType
		/// and Ledgers are touched here. TransactionType is forced to "MASTER", which Upload later
		/// requires in each row's TransactionType column.
		/// </summary>
		public QuickBooksTallyMasterDataImportForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
		{
			InitializeComponent();
			this.fileUtility = fileUtility;
			stringUtility = new StringUtility();
			numberUtility = new NumberUtility();
			this.uiHelper = uiHelper;
			EntityMetadata = entityMetadata;
			Company = EntityMetadata.Company;
			EntityMetadata.TransactionType = "MASTER";
			ledgersMap = EntityMetadata.Ledgers;
		}

		/// <summary>
		/// Chains to the three-argument constructor first, so all shared setup runs before the
		/// ledgers to import and the date are stored.
		/// </summary>
		public QuickBooksTallyMasterDataImportForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<Ledger> importLedgers, DateTime openingBalanceDate)
			: this(fileUtility, uiHelper, entityMetadata)
		{
			ImportLedgers = importLedgers;
			OpeningBalanceDate = openingBalanceDate;
		}

		/// <summary>
		/// Only detail-flagged calls show the given text; the rest show a fixed support message and
		/// leave the detail to the log. If the dialog itself fails, the exception is logged and
		/// rethrown to the caller.
		/// </summary>
		private void ShowErrorMessage(string message, bool showDetailException = false)
		{
			try
			{
				if (showDetailException)
				{
					MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void ShowSuccessMessage(string message)
		{
			MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Attached to Application.ThreadException by the Load handler, so unhandled exceptions on
		/// the UI thread show the generic dialog. A failure while showing that dialog is only
		/// logged.
		/// </summary>
		private static void MasterDataImportFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
		{
			try
			{
				MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex)
			{
				_logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// Keeps the first two rows of the first sheet and empties every other sheet and every data
		/// row from actualDataStartRow down, then saves. Without a path this is the template the
		/// toggle picks; after an upload it is the company template just saved, so its layout
		/// survives a restart but its data does not. Nothing happens when the file is missing.
		/// </summary>
		private void ClearTemplateFile(string templateFilePath = null)
		{
			try
			{
				// A null argument selects the template CsvTemplateFilePath currently points at,
				// which depends on the toggle state.
				templateFilePath = templateFilePath ?? CsvTemplateFilePath;
				if (!fileUtility.IsFileExists(templateFilePath))
				{
					return;
				}
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(templateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet activeWorksheet = workbook.Worksheets[0];
					// Starts at 1 so the first sheet's layout is kept while the hidden drop-down
					// list sheets are emptied. The SetXxxDropDownValues methods refill those
					// sheets afterwards.
					for (int i = 1; i < workbook.Worksheets.Count; i++)
					{
						workbook.Worksheets[i].Clear();
					}
					int columnCount = ((IEnumerable<IRange>)activeWorksheet.UsedRange.Columns).Count();
					// The row bound comes from the grid on screen, not from the file, so the
					// cleared range spans however many rows the grid holds at this moment.
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					activeWorksheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
					workbook.SaveAs(templateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void MasterDataImportForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Subscribed on every Load, so opening the form again adds another subscription of
				// the same static handler.
				Application.ThreadException += MasterDataImportFormExceptionHandlingMethod;
				if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
				{
					base.Text = EntityMetadata.CompanyName + " - Create Bulk Ledgers - ODBC Port: " + EntityMetadata.TallyServerPort;
				}
				masterDataSpreadSheet.AllowFiltering = true;
				masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
				masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
				masterDataSpreadSheet.ActiveGrid.ShowComment = true;
				masterDataSpreadSheet.HistoryManager.Enabled = true;
				cbRunTimeChecks.Checked = false;
				masterDataSpreadSheet.ActiveSheet.EnableSheetCalculations();
				// The order matters. The template is cleared first, the ledger lists are loaded,
				// and each drop-down setter then reopens, edits and saves the file. Only after
				// that is the file opened in the grid, so the grid shows the refreshed lists, and
				// the Open raises WorkbookLoaded for the rest of the setup.
				ClearTemplateFile();
				// Must run before SetTallyParentNameDropDownValues, which returns without doing
				// anything when ledgersMap has no "AllGroupNames" entry.
				PopulateRequiredLedgers();
				SetTallyParentNameDropDownValues();
				SetStateNameDropDownValues();
				SetGstRegisterationDropDownValues();
				SetIsGstApplicablesDropDownValues();
				SetInventoryAffectedDropDownValues();
				PopulateParentLedgerMap();
				masterDataSpreadSheet.Open(CsvTemplateFilePath);
			}
			catch (Exception ex)
			{
				string text = "Exception while loading the Master Data Import form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// Rescans the header row and records each known column; headers that are not present leave
		/// their index unchanged. The runtime-check handlers call this before the highlight
		/// helpers, because PopulateCountryNameForState needs countryNameColumnIndex.
		/// </summary>
		private void SetColumnIndexes()
		{
			try
			{
				if (masterDataSpreadSheet.ActiveGrid.RowCount <= 0)
				{
					return;
				}
				// Rows[1] is the second entry of a zero-based array, which is header row 2, and
				// Columns[i] is zero-based, hence i + 1 for the 1-based index. Matches are exact
				// and case-sensitive.
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						tallyParentNameColumnIndex = i + 1;
					}
					else if ("Qb_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						qbParentNameColumnIndex = i + 1;
					}
					else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						nameColumnIndex = i + 1;
					}
					else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusColumnIndex = i + 1;
					}
					else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusCommentsColumnIndex = i + 1;
					}
					else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						stateNameColumnIndex = i + 1;
					}
					else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						countryNameColumnIndex = i + 1;
					}
					else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRegistrationTypeColumnIndex = i + 1;
					}
					else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						partyGstInColumnIndex = i + 1;
					}
					else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						isGstApplicableColumnIndex = i + 1;
					}
					else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						inventoryAffectedColumnIndex = i + 1;
					}
					else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRateColumnIndex = i + 1;
					}
					else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						creditOpeningBalanceColumnIndex = i + 1;
					}
					else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						debitOpeningBalanceColumnIndex = i + 1;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Works on the template file rather than the grid. It finds the Tally_Parent_Name column
		/// in row 2, writes the sorted group names into the hidden ALL_GROUP_NAMES sheet, and makes
		/// that sheet the list source for the column's data rows. It then saves the file back in
		/// place.
		/// </summary>
		private void SetTallyParentNameDropDownValues()
		{
			try
			{
				if (!ledgersMap.ContainsKey("AllGroupNames"))
				{
					return;
				}
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet active = workbook.Worksheets[0];
					int startRow = actualDataStartRow;
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					if (rowCount > 0)
					{
						int columnCount = ((IEnumerable<IRange>)active.UsedRange.Columns).Count();
						// Here the scan uses Range[row, column], which is 1-based, so i is stored
						// directly without + 1. The match ignores case.
						for (int i = 1; i < columnCount; i++)
						{
							if ("Tally_Parent_Name".ToUpper().Equals(active.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								tallyParentNameColumnIndex = i;
								break;
							}
						}
					}
					// If the header was not found, the field keeps its earlier value, which may
					// still be -1.
					IDataValidation dataValidation = active.Range[startRow, tallyParentNameColumnIndex, rowCount, tallyParentNameColumnIndex].DataValidation;
					List<string> list = ledgersMap["AllGroupNames"].Select((Ledger l) => l.Name).ToList();
					list.Sort();
					if (workbook.Worksheets.Where((IWorksheet w) => "ALL_GROUP_NAMES".Equals(((ITabSheet)w).Name)).Count() == 0)
					{
						workbook.Worksheets.Create("ALL_GROUP_NAMES");
					}
					IWorksheet listSheet = workbook.Worksheets["ALL_GROUP_NAMES"];
					// The list sheet is cleared before refilling, so names removed from Tally do
					// not linger, and it is hidden from the user.
					listSheet.Clear();
					((ITabSheet)listSheet).Visibility = WorksheetVisibility.Hidden;
					if (list.Count > 0)
					{
						IRange listRange = listSheet.Range[1, 1, list.Count, 1];
						int index = 0;
						foreach (string item in list)
						{
							// The pre-increment writes the first item to row 1, so a list of 3
							// names fills rows 1 to 3.
							listRange[++index, 1].Value = item;
						}
						// With ShowErrorBox off and a Warning style, the list acts as a
						// suggestion: values outside it can still be typed. When the list is
						// empty, the validation is left as it was, but the file is still saved.
						dataValidation.AllowType = ExcelDataType.User;
						dataValidation.DataRange = listSheet.UsedRange;
						dataValidation.ShowErrorBox = false;
						dataValidation.IsPromptBoxVisible = true;
						dataValidation.ShowPromptBox = true;
						dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
					}
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting parent dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Follows the same pattern as SetTallyParentNameDropDownValues, for the State column. The
		/// list comes from StringUtility.GetStates, and the hidden sheet is ALL_STATES.
		/// </summary>
		private void SetStateNameDropDownValues()
		{
			try
			{
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet active = workbook.Worksheets[0];
					int startRow = actualDataStartRow;
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					if (rowCount > 0)
					{
						int columnCount = ((IEnumerable<IRange>)active.UsedRange.Columns).Count();
						for (int i = 1; i < columnCount; i++)
						{
							if ("State".ToUpper().Equals(active.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								stateNameColumnIndex = i;
								break;
							}
						}
					}
					IDataValidation dataValidation = active.Range[startRow, stateNameColumnIndex, rowCount, stateNameColumnIndex].DataValidation;
					List<string> states = new StringUtility().GetStates();
					states.Sort();
					if (workbook.Worksheets.Where((IWorksheet w) => "ALL_STATES".Equals(((ITabSheet)w).Name)).Count() == 0)
					{
						workbook.Worksheets.Create("ALL_STATES");
					}
					IWorksheet listSheet = workbook.Worksheets["ALL_STATES"];
					listSheet.Clear();
					((ITabSheet)listSheet).Visibility = WorksheetVisibility.Hidden;
					if (states.Count > 0)
					{
						IRange listRange = listSheet.Range[1, 1, states.Count, 1];
						int index = 0;
						foreach (string item in states)
						{
							listRange[++index, 1].Value = item;
						}
						dataValidation.AllowType = ExcelDataType.User;
						dataValidation.DataRange = listSheet.UsedRange;
						dataValidation.ShowErrorBox = false;
						dataValidation.IsPromptBoxVisible = true;
						dataValidation.ShowPromptBox = true;
						dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
					}
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting state dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Same pattern for the GST_Registration_Type column, using
		/// StringUtility.GetGstRegiserationTypes and the hidden GST_REGISTRATION_TYPES sheet.
		/// </summary>
		private void SetGstRegisterationDropDownValues()
		{
			try
			{
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet active = workbook.Worksheets[0];
					int startRow = actualDataStartRow;
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					if (rowCount > 0)
					{
						int columnCount = ((IEnumerable<IRange>)active.UsedRange.Columns).Count();
						for (int i = 1; i < columnCount; i++)
						{
							if ("GST_Registration_Type".ToUpper().Equals(active.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								gstRegistrationTypeColumnIndex = i;
								break;
							}
						}
					}
					IDataValidation dataValidation = active.Range[startRow, gstRegistrationTypeColumnIndex, rowCount, gstRegistrationTypeColumnIndex].DataValidation;
					List<string> gstRegiserationTypes = new StringUtility().GetGstRegiserationTypes();
					gstRegiserationTypes.Sort();
					if (workbook.Worksheets.Where((IWorksheet w) => "GST_REGISTRATION_TYPES".Equals(((ITabSheet)w).Name)).Count() == 0)
					{
						workbook.Worksheets.Create("GST_REGISTRATION_TYPES");
					}
					IWorksheet listSheet = workbook.Worksheets["GST_REGISTRATION_TYPES"];
					listSheet.Clear();
					((ITabSheet)listSheet).Visibility = WorksheetVisibility.Hidden;
					if (gstRegiserationTypes.Count > 0)
					{
						IRange listRange = listSheet.Range[1, 1, gstRegiserationTypes.Count, 1];
						int index = 0;
						foreach (string item in gstRegiserationTypes)
						{
							listRange[++index, 1].Value = item;
						}
						dataValidation.AllowType = ExcelDataType.User;
						dataValidation.DataRange = listSheet.UsedRange;
						dataValidation.ShowErrorBox = false;
						dataValidation.IsPromptBoxVisible = true;
						dataValidation.ShowPromptBox = true;
						dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
					}
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting gst registeration types dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Same pattern for the IsGstApplicable column, using StringUtility.GetGstApplicableTypes
		/// and the hidden GST_APPLICABLE_TYPES sheet.
		/// </summary>
		private void SetIsGstApplicablesDropDownValues()
		{
			try
			{
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet active = workbook.Worksheets[0];
					int startRow = actualDataStartRow;
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					if (rowCount > 0)
					{
						int columnCount = ((IEnumerable<IRange>)active.UsedRange.Columns).Count();
						for (int i = 1; i < columnCount; i++)
						{
							if ("IsGstApplicable".ToUpper().Equals(active.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								isGstApplicableColumnIndex = i;
								break;
							}
						}
					}
					IDataValidation dataValidation = active.Range[startRow, isGstApplicableColumnIndex, rowCount, isGstApplicableColumnIndex].DataValidation;
					List<string> gstApplicableTypes = new StringUtility().GetGstApplicableTypes();
					gstApplicableTypes.Sort();
					if (workbook.Worksheets.Where((IWorksheet w) => "GST_APPLICABLE_TYPES".Equals(((ITabSheet)w).Name)).Count() == 0)
					{
						workbook.Worksheets.Create("GST_APPLICABLE_TYPES");
					}
					IWorksheet listSheet = workbook.Worksheets["GST_APPLICABLE_TYPES"];
					listSheet.Clear();
					((ITabSheet)listSheet).Visibility = WorksheetVisibility.Hidden;
					if (gstApplicableTypes.Count > 0)
					{
						IRange listRange = listSheet.Range[1, 1, gstApplicableTypes.Count, 1];
						int index = 0;
						foreach (string item in gstApplicableTypes)
						{
							listRange[++index, 1].Value = item;
						}
						dataValidation.AllowType = ExcelDataType.User;
						dataValidation.DataRange = listSheet.UsedRange;
						dataValidation.ShowErrorBox = false;
						dataValidation.IsPromptBoxVisible = true;
						dataValidation.ShowPromptBox = true;
						dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
					}
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting gst applicable types dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Same pattern for the InventoryAffected column, using StringUtility.GetInventoryAffected
		/// and the hidden INVENTORY_AFFECTED sheet.
		/// </summary>
		private void SetInventoryAffectedDropDownValues()
		{
			try
			{
				using (ExcelEngine excelEngine = new ExcelEngine())
				{
					IApplication excel = excelEngine.Excel;
					excel.DefaultVersion = ExcelVersion.Excel2016;
					excel.Workbooks.Add(CsvTemplateFilePath);
					IWorkbook workbook = excel.Workbooks[0];
					IWorksheet active = workbook.Worksheets[0];
					int startRow = actualDataStartRow;
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					if (rowCount > 0)
					{
						int columnCount = ((IEnumerable<IRange>)active.UsedRange.Columns).Count();
						for (int i = 1; i < columnCount; i++)
						{
							if ("InventoryAffected".ToUpper().Equals(active.Range[actualDataStartRow - 1, i].Value.ToUpper()))
							{
								inventoryAffectedColumnIndex = i;
								break;
							}
						}
					}
					IDataValidation dataValidation = active.Range[startRow, inventoryAffectedColumnIndex, rowCount, inventoryAffectedColumnIndex].DataValidation;
					List<string> inventoryAffected = new StringUtility().GetInventoryAffected();
					inventoryAffected.Sort();
					if (workbook.Worksheets.Where((IWorksheet w) => "INVENTORY_AFFECTED".Equals(((ITabSheet)w).Name)).Count() == 0)
					{
						workbook.Worksheets.Create("INVENTORY_AFFECTED");
					}
					IWorksheet listSheet = workbook.Worksheets["INVENTORY_AFFECTED"];
					listSheet.Clear();
					((ITabSheet)listSheet).Visibility = WorksheetVisibility.Hidden;
					if (inventoryAffected.Count > 0)
					{
						IRange listRange = listSheet.Range[1, 1, inventoryAffected.Count, 1];
						int index = 0;
						foreach (string item in inventoryAffected)
						{
							listRange[++index, 1].Value = item;
						}
						dataValidation.AllowType = ExcelDataType.User;
						dataValidation.DataRange = listSheet.UsedRange;
						dataValidation.ShowErrorBox = false;
						dataValidation.IsPromptBoxVisible = true;
						dataValidation.ShowPromptBox = true;
						dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
					}
					workbook.SaveAs(CsvTemplateFilePath);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting inventory affected dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Each list is fetched from LedgerBL only when its key is absent, so lists already present
		/// in the map are reused. "AllGroupNames" drives the parent drop-down and parent
		/// validation, and "ALL" drives the already-exists checks.
		/// </summary>
		private void PopulateRequiredLedgers()
		{
			try
			{
				ILedgerBL ledgerBL = new LedgerBL();
				if (!ledgersMap.ContainsKey("TaxLedger"))
				{
					ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
				}
				if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
				{
					ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
				}
				if (!ledgersMap.ContainsKey("PurchaseLedger"))
				{
					ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
				}
				if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
				{
					ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
				}
				if (!ledgersMap.ContainsKey("ExpenseLedgers"))
				{
					ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
				}
				if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
				{
					ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
				}
				if (!ledgersMap.ContainsKey("AllGroupNames"))
				{
					ledgersMap["AllGroupNames"] = ledgerBL.GetAllGroupNames();
				}
				if (!ledgersMap.ContainsKey("ALL"))
				{
					ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Skips the validation setup when the grid has no rows.
		/// </summary>
		private void SetDataTypeOnSheet()
		{
			try
			{
				if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
				{
					SetLedgersColumnDataType();
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Puts a decimal, greater-or-equal-to-zero validation with a Stop error box on the
		/// GstRate, Credit and Debit cells of every data row. Without that validation, a negative
		/// or non-numeric entry would not be blocked in the grid.
		/// </summary>
		private void SetLedgersColumnDataType()
		{
			try
			{
				int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
				if (((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count() == 0)
				{
					return;
				}
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRateColumnIndex = i + 1;
					}
					else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						creditOpeningBalanceColumnIndex = i + 1;
					}
					else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						debitOpeningBalanceColumnIndex = i + 1;
					}
				}
				// Each missing column shows a detailed error and stops before any validation is
				// applied.
				if (gstRateColumnIndex == -1)
				{
					ShowErrorMessage("GSTRate column does not exists.", showDetailException: true);
					return;
				}
				if (creditOpeningBalanceColumnIndex == -1)
				{
					ShowErrorMessage("Opening Balance Credit column does not exists.", showDetailException: true);
					return;
				}
				if (debitOpeningBalanceColumnIndex == -1)
				{
					ShowErrorMessage("Opening Balance Debit column does not exists.", showDetailException: true);
					return;
				}
				// The bound rowCount + 1 makes the loop inclusive of the grid's last row. For
				// example, with 1001 rows it covers rows 3 to 1001.
				for (int j = actualDataStartRow; j < rowCount + 1; j++)
				{
					IDataValidation dataValidation = masterDataSpreadSheet.ActiveSheet.Range[j, gstRateColumnIndex].DataValidation;
					dataValidation.AllowType = ExcelDataType.Decimal;
					dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
					dataValidation.ErrorBoxTitle = "Error";
					dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
					dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
					decimal minimumValue = decimal.Zero;
					dataValidation.FirstFormula = minimumValue.ToString();
					dataValidation.ShowPromptBox = true;
					IDataValidation creditValidation = masterDataSpreadSheet.ActiveSheet.Range[j, creditOpeningBalanceColumnIndex].DataValidation;
					creditValidation.AllowType = ExcelDataType.Decimal;
					creditValidation.ErrorBoxText = "Only Decimal Values are allowed.";
					creditValidation.ErrorBoxTitle = "Error";
					creditValidation.ErrorStyle = ExcelErrorStyle.Stop;
					creditValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
					minimumValue = decimal.Zero;
					creditValidation.FirstFormula = minimumValue.ToString();
					creditValidation.ShowPromptBox = true;
					IDataValidation debitValidation = masterDataSpreadSheet.ActiveSheet.Range[j, debitOpeningBalanceColumnIndex].DataValidation;
					debitValidation.AllowType = ExcelDataType.Decimal;
					debitValidation.ErrorBoxText = "Only Decimal Values are allowed.";
					debitValidation.ErrorBoxTitle = "Error";
					debitValidation.ErrorStyle = ExcelErrorStyle.Stop;
					debitValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
					minimumValue = decimal.Zero;
					debitValidation.FirstFormula = minimumValue.ToString();
					debitValidation.ShowPromptBox = true;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Runs after every Open of the workbook, at Load, on a toggle change, and from the reload
		/// and remove actions. It re-applies the sheet setup and event wiring each time.
		/// </summary>
		private void masterDataSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
		{
			try
			{
				if (masterDataSpreadSheet.Workbook != null && masterDataSpreadSheet.Workbook.Worksheets != null && masterDataSpreadSheet.Workbook.Worksheets.Count > 0)
				{
					// The first sheet holds the data; the hidden list sheets come after it.
					masterDataSpreadSheet.ActiveSheet = masterDataSpreadSheet.Workbook.Worksheets[0];
				}
				ResetStatusColumnBackColor();
				SetDataTypeOnSheet();
				SetCellEvents();
				SetNumberFormat();
				// Imported ledgers are written only when there are any and the load did not come
				// from RemoveAlreadyAvailableLedgers. The flag is cleared afterwards, so the next
				// load behaves normally.
				if (ImportLedgers != null && ImportLedgers.Any() && !removeAlreadyExistsLedgerCalled)
				{
					_logger.Info("Start importing the ledgers.");
					Dictionary<string, string> qbAndTallyDefaultParentMap = GetQbAndTallyDefaultParentMap();
					PopulateLedgerInformationFromImportedData(qbAndTallyDefaultParentMap);
				}
				removeAlreadyExistsLedgerCalled = false;
			}
			catch (Exception ex)
			{
				string text = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// Maps a QuickBooks account type or parent name to a default Tally group. For example,
		/// "Bank" becomes "Bank Accounts" and "CostofGoodsSold" becomes "Purchase Accounts". Keys
		/// are exact and case-sensitive.
		/// </summary>
		private Dictionary<string, string> GetQbAndTallyDefaultParentMap()
		{
			try
			{
				return new Dictionary<string, string>
				{
					{ "OtherCurrentLiability", "Current Liabilities" },
					{ "Expense", "Direct Expenses" },
					{ "Income", "Direct Incomes" },
					{ "Bank", "Bank Accounts" },
					{ "OtherExpense", "Indirect Expenses" },
					{ "CostofGoodsSold", "Purchase Accounts" },
					{ "OtherCurrentAsset", "Current Assets" },
					{ "FixedAsset", "Fixed Assets" },
					{ "accounts_receivable", "Sundry Debtors" },
					{ "Equity", "Capital Account" },
					{ "Input Tax Credits", "Duties & Taxes" },
					{ "AccountsPayable", "Sundry Creditors" },
					{ "AccountsReceivable", "Sundry Debtors" },
					{ "Sundry Creditors", "Sundry Creditors" },
					{ "Sundry Debtors", "Sundry Debtors" }
				};
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting zoho and tally default parent map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Writes ImportLedgers into the sheet, one ledger per row from row 3, in list order.
		/// </summary>
		private void PopulateLedgerInformationFromImportedData(Dictionary<string, string> qbAndTallyDefaultParentMap)
		{
			try
			{
				if (((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count() == 0)
				{
					return;
				}
				// These seven indexes are reset and rescanned, so a stale index from an earlier
				// sheet cannot point this method at the wrong column.
				nameColumnIndex = -1;
				tallyParentNameColumnIndex = -1;
				qbParentNameColumnIndex = -1;
				creditOpeningBalanceColumnIndex = -1;
				debitOpeningBalanceColumnIndex = -1;
				gstRegistrationTypeColumnIndex = -1;
				partyGstInColumnIndex = -1;
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				_ = masterDataSpreadSheet.ActiveGrid.RowCount;
				for (int i = 0; i < columnCount; i++)
				{
					if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						nameColumnIndex = i + 1;
					}
					else if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						tallyParentNameColumnIndex = i + 1;
					}
					else if ("Qb_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						qbParentNameColumnIndex = i + 1;
					}
					else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						creditOpeningBalanceColumnIndex = i + 1;
					}
					else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						debitOpeningBalanceColumnIndex = i + 1;
					}
					else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRegistrationTypeColumnIndex = i + 1;
					}
					else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						partyGstInColumnIndex = i + 1;
					}
				}
				// If any one of the seven headers is absent, nothing is written and no message is
				// shown.
				if (nameColumnIndex == -1 || tallyParentNameColumnIndex == -1 || qbParentNameColumnIndex == -1 || creditOpeningBalanceColumnIndex == -1 || debitOpeningBalanceColumnIndex == -1 || gstRegistrationTypeColumnIndex == -1 || partyGstInColumnIndex == -1)
				{
					return;
				}
				int rowIndex = actualDataStartRow;
				foreach (Ledger importLedger in ImportLedgers)
				{
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].Value = importLedger.Name ?? string.Empty;
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, nameColumnIndex);
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, qbParentNameColumnIndex].Value = importLedger.Parent ?? string.Empty;
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, qbParentNameColumnIndex);
					// The Tally parent is filled only when the QuickBooks parent has a default
					// mapping. Otherwise the cell is left for the user or for ApplyLedgerMap.
					if (!string.IsNullOrWhiteSpace(importLedger.Parent) && qbAndTallyDefaultParentMap.ContainsKey(importLedger.Parent))
					{
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, tallyParentNameColumnIndex].Value = qbAndTallyDefaultParentMap[importLedger.Parent] ?? string.Empty;
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, tallyParentNameColumnIndex);
					}
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRegistrationTypeColumnIndex].Value = importLedger.GSTRegisterationType ?? string.Empty;
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, gstRegistrationTypeColumnIndex);
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, partyGstInColumnIndex].Value = importLedger.PartyGSTIN ?? string.Empty;
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, partyGstInColumnIndex);
					// The sign of ClosingBalance picks the column. For example, -250 is written to
					// Credit as 250, 400 is written to Debit as 400, and 0 clears both cells.
					if (importLedger.ClosingBalance == decimal.Zero)
					{
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].Value = string.Empty;
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].Value = string.Empty;
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitOpeningBalanceColumnIndex);
					}
					else if (importLedger.ClosingBalance < decimal.Zero)
					{
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].Value = ((decimal.MinusOne * importLedger.ClosingBalance).ToString() ?? string.Empty);
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);
					}
					else
					{
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].Value = (importLedger.ClosingBalance.ToString() ?? string.Empty);
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitOpeningBalanceColumnIndex);
					}
					rowIndex++;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating ledger information from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Gives the GstRate cells the two-decimal display format "0.00".
		/// </summary>
		private void SetNumberFormat()
		{
			try
			{
				int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Columns).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRateColumnIndex = i + 1;
						break;
					}
				}
				if (gstRateColumnIndex == -1)
				{
					return;
				}
				// The bound j < rowCount stops one row short of the grid's last row.
				for (int j = actualDataStartRow; j < rowCount; j++)
				{
					masterDataSpreadSheet.ActiveSheet.Range[j, gstRateColumnIndex].NumberFormat = "0.00";
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Returns true when a value has at most two digits after its first dot, and also for blank
		/// or dot-less text. For example, "12.3" gives 4 - 2 - 1 = 1, so true. "12.345" gives 6 - 2
		/// - 1 = 3, so false.
		/// </summary>
		private bool HasValidDecimal(string s)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
				{
					return true;
				}
				return s.Length - s.IndexOf(".") - 1 <= 2;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Rounds a GstRate, Credit or Debit cell in place when it parses as a decimal with more
		/// than two decimals. For example, 12.345 becomes 12.35 with MidpointRounding.AwayFromZero.
		/// Other columns, or a sheet that lacks any of the three columns, return 0 and are left
		/// unchanged.
		/// </summary>
		private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
		{
			try
			{
				decimal result = decimal.Zero;
				if (gstRateColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1)
				{
					if (columnIndex == gstRateColumnIndex || columnIndex == creditOpeningBalanceColumnIndex || columnIndex == debitOpeningBalanceColumnIndex)
					{
						string value = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
						if (decimal.TryParse(value, out result) && !HasValidDecimal(value))
						{
							result = Math.Round(result, decimalPoints, MidpointRounding.AwayFromZero);
							masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = result.ToString();
							masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
						}
						// The check is repeated on DisplayText, because a formatted or formula
						// cell can show a value its raw Value does not parse to.
						string displayText = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
						if (decimal.TryParse(displayText, out result) && !HasValidDecimal(displayText))
						{
							result = Math.Round(result, decimalPoints, MidpointRounding.AwayFromZero);
							masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = result.ToString();
							masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
						}
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Tries the raw Value first and then the displayed text. When neither parses, it returns
		/// 0.
		/// </summary>
		private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
		{
			try
			{
				decimal result = decimal.Zero;
				if (decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out result))
				{
					return result;
				}
				decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out result);
				return result;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Called on every workbook load. Each call adds another subscription, and the grid and
		/// sheet objects may be new after an Open.
		/// </summary>
		private void SetCellEvents()
		{
			try
			{
				masterDataSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
				masterDataSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
				masterDataSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
				masterDataSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
				((Control)masterDataSpreadSheet.ActiveGrid).PreviewKeyDown += ActiveGrid_PreviewKeyDown;
				((Syncfusion.Windows.Forms.ScrollControl)masterDataSpreadSheet.ActiveGrid).VScrollBar.ValueChanged += VScrollBar_ValueChanged;
				masterDataSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
		{
			try
			{
				// Cancels edits in any cell whose column is headed Status or StatusComments in row
				// 2, so those columns can only be filled by the upload.
				if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
				{
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
		{
			try
			{
				// Walks left from the inserted column until it finds a non-empty cell in row 1,
				// then copies that value into the new column's row 1. If the inserted position
				// itself is non-empty, the value is copied onto itself.
				for (int columnIndex = e.InsertAt; columnIndex > 0; columnIndex--)
				{
					if (!string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
					{
						masterDataSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = masterDataSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void VScrollBar_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				int rowsToInsert = Convert.ToInt32("500");
				int threshold = Convert.ToInt32("20");
				masterDataSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int firstLine, out double _);
				int nextScrollLineIndex = masterDataSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(firstLine);
				if (nextScrollLineIndex >= masterDataSpreadSheet.ActiveGrid.RowCount - threshold)
				{
					// Rows are inserted into both the sheet and the grid model so the two stay
					// aligned. Validation and number formats are then re-applied so the new rows
					// get them too.
					masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.RowCount, rowsToInsert);
					masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.RowCount, rowsToInsert);
					SetDataTypeOnSheet();
					SetNumberFormat();
					((Control)masterDataSpreadSheet).Invalidate();
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			try
			{
				// Ctrl+Shift+Plus, on the main row or the numeric keypad, inserts a row at the
				// current cell. Ctrl+Shift+Minus deletes the current row. Both act on the sheet
				// and the grid model together.
				if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
				{
					masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
					masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
				}
				if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
				{
					masterDataSpreadSheet.ActiveSheet.DeleteRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
					masterDataSpreadSheet.ActiveGrid.Model.RemoveRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
				}
				// Alt+D copies the value from the cell directly above into the current cell;
				// nothing happens on row 1.
				if (e.KeyData == (Keys.D | Keys.Alt))
				{
					int rowIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
					int columnIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
					if (rowIndex > 1)
					{
						string value = masterDataSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
						masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value;
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
					}
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				if (!doRunTimeChecks || copyPasteEventTriggered || cellValueChangedEventTriggered || e.Range.Row < actualDataStartRow || object.Equals(e.OldValue, e.NewValue))
				{
					return;
				}
				// Set before any of the cell writes below and cleared at the end of the normal
				// path and in the catch.
				cellValueChangedEventTriggered = true;
				if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
				{
					// A maximum of 1 with a full message shows only the action text, not a record
					// count.
					ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
				}
				else
				{
					ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
				}
				IncrementProgressBarValue(1);
				// The new value is passed to each check. The parameter name suggests a parent, but
				// each helper decides by the column header whether the value matters to it.
				string parentName = ((e.NewValue != null) ? e.NewValue.ToString() : string.Empty);
				SetColumnIndexes();
				HighlightMissingParentName(e.Range.Row, e.Range.Column, parentName);
				HighlightAlreadyExistEntityName(e.Range.Row, e.Range.Column, parentName);
				PopulateCountryNameForState(e.Range.Row, e.Range.Column, parentName);
				RoundingCellValue(e.Range.Row, e.Range.Column);
				SetTotalRecords();
				ResetProgressBar();
				cellValueChangedEventTriggered = false;
			}
			catch (Exception ex)
			{
				cellValueChangedEventTriggered = false;
				ResetProgressBar();
				string text = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// Counts data rows as the span from row 3 up to the last row that is not entirely blank,
		/// so blank rows in between are counted. For example, if the last non-blank row is 7, the
		/// count is 7 - 3 + 1 = 5; with no data, lastRow stays 2 and the count is 0.
		/// </summary>
		private void SetTotalRecords()
		{
			try
			{
				int rowCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count();
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Columns).Count();
				int lastRow = actualDataStartRow - 1;
				for (int i = actualDataStartRow; i < rowCount + 1; i++)
				{
					if (!masterDataSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
					{
						lastRow = i;
					}
				}
				lblTotalRecord.Text = "Total Records: " + (lastRow - actualDataStartRow + 1).ToString();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Applies only to a column headed exactly "Parent" in row 2. A value that matches no group
		/// name in "AllGroupNames", ignoring case, gets a comment; otherwise any comment already on
		/// the cell is removed.
		/// </summary>
		private void HighlightMissingParentName(int currentRowIndex, int currentColumnIndex, string parentName)
		{
			try
			{
				if (!"Parent".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) || !ledgersMap.ContainsKey("AllGroupNames"))
				{
					return;
				}
				List<Ledger> list = ledgersMap["AllGroupNames"];
				bool found = false;
				foreach (Ledger item in list)
				{
					// A blank value counts as a match once the list has an entry, so clearing the
					// cell removes its comment.
					if (string.IsNullOrWhiteSpace(parentName) || (parentName != null && !string.IsNullOrWhiteSpace(item.Name) && parentName.ToUpper().Equals(item.Name.ToUpper())))
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
					comment.Text = "Ledger does not exists in tally.";
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
				}
				else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
				{
					masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while highlighting missing parent name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Applies only to the column headed "Name". A value matching any ledger in "ALL", ignoring
		/// case, gets the "already exists" comment; otherwise an existing comment is removed. A
		/// blank value also counts as a match once the list has an entry.
		/// </summary>
		private void HighlightAlreadyExistEntityName(int currentRowIndex, int currentColumnIndex, string name)
		{
			try
			{
				if (!"Name".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) || !ledgersMap.ContainsKey("ALL"))
				{
					return;
				}
				List<Ledger> list = ledgersMap["ALL"];
				bool found = false;
				foreach (Ledger item in list)
				{
					if (string.IsNullOrWhiteSpace(name) || (name != null && !string.IsNullOrWhiteSpace(item.Name) && name.ToUpper().Equals(item.Name.ToUpper())))
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
					comment.Text = "Ledger already exists in tally.";
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
				}
				else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
				{
					masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while highlighting already exists ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Entering a state fills the row's Country cell with "India", and clearing the state
		/// clears it. Nothing happens when no Country column has been found.
		/// </summary>
		private void PopulateCountryNameForState(int currentRowIndex, int currentColumnIndex, string stateName)
		{
			try
			{
				if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && countryNameColumnIndex != -1)
				{
					if (!string.IsNullOrWhiteSpace(stateName))
					{
						masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = "India";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
					}
					else
					{
						masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = string.Empty;
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while highlighting already exists ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
		{
			try
			{
				// Set before the early return, so the finally block always clears it and the cell
				// events raised by the paste are suppressed in every case.
				copyPasteEventTriggered = true;
				if (e.TargetRange.Top < actualDataStartRow || !doRunTimeChecks || !e.TargetRange.IsCells)
				{
					return;
				}
				int top = e.TargetRange.Top;
				int bottom = e.TargetRange.Bottom;
				int left = e.TargetRange.Left;
				int right = e.TargetRange.Right;
				// The bar maximum is the number of pasted rows, and it advances once per row while
				// every pasted cell in that row is checked.
				ShowProgressBar("Data Validation is in progress", bottom - top + 1);
				SetColumnIndexes();
				while (top <= bottom)
				{
					IncrementProgressBarValue(1);
					for (int i = left; i <= right; i++)
					{
						string text = masterDataSpreadSheet.ActiveSheet.Range[top, i].DisplayText;
						HighlightMissingParentName(top, i, text);
						HighlightAlreadyExistEntityName(top, i, text);
						PopulateCountryNameForState(top, i, text);
						RoundingCellValue(top, i);
					}
					top++;
				}
				SetTotalRecords();
				ResetProgressBar();
			}
			catch (Exception ex)
			{
				string message = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message);
			}
			finally
			{
				copyPasteEventTriggered = false;
			}
		}

		/// <summary>
		/// Runs the same checks as ActiveSheet_CellValueChanged for a cell the user finished
		/// editing, reading the committed Value of that cell.
		/// </summary>
		private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
		{
			try
			{
				if (!doRunTimeChecks || e.RowcolumnIndex.RowIndex < actualDataStartRow)
				{
					return;
				}
				if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
				{
					ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
				}
				else
				{
					ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
				}
				IncrementProgressBarValue(1);
				string text = masterDataSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
				SetColumnIndexes();
				HighlightMissingParentName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, text);
				HighlightAlreadyExistEntityName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, text);
				PopulateCountryNameForState(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, text);
				RoundingCellValue(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex);
				SetTotalRecords();
				ResetProgressBar();
			}
			catch (Exception ex)
			{
				string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message);
			}
		}

		/// <summary>
		/// Leaves "Failed" Status cells as they are and gives every other Status cell the fill
		/// colour of its StatusComments neighbour, so success colouring from an earlier upload is
		/// cleared on reload.
		/// </summary>
		private void ResetStatusColumnBackColor()
		{
			try
			{
				if (((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count() == 0)
				{
					return;
				}
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
				for (int i = 0; i < columnCount; i++)
				{
					if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusColumnIndex = i + 1;
					}
					if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusCommentsColumnIndex = i + 1;
					}
				}
				if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
				{
					// The bound j < rowCount - 1 stops two rows short of the grid's row count.
					for (int j = actualDataStartRow; j < rowCount - 1; j++)
					{
						if (!"Failed".Equals(masterDataSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].DisplayText))
						{
							((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].CellStyle).Color = ((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[j, statusCommentsColumnIndex].CellStyle).Color;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Verification only: the table is built and checked with the success popup enabled, and
		/// the header exceptions rethrown by PopulateResultDataTableAndValidateData are shown with
		/// their detail.
		/// </summary>
		private void btnVerify_Click(object sender, EventArgs e)
		{
			try
			{
				PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
			}
			catch (BlankColumnNameException ex)
			{
				_logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, showDetailException: true);
			}
			catch (DuplicateColumnException ex)
			{
				_logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, showDetailException: true);
			}
			catch (Exception ex)
			{
				string text = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// Stores the current sheet as the company template and then empties its data rows, so the
		/// next "Recent Format" load keeps the layout and lists but not the uploaded data. Failures
		/// are only logged, so the upload continues.
		/// </summary>
		private void SaveAndClearTemplateFile()
		{
			try
			{
				SaveTemplateFile();
				ClearTemplateFile(CompanyTemplateFilePath);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// Copies each table row's Status and StatusComments onto the sheet row at the same
		/// position from row 3. Failed rows get a red cell and every other status a green one, both
		/// with white centred text, while the two counts are tallied.
		/// </summary>
		private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
		{
			try
			{
				int rowIndex = actualDataStartRow;
				successCount = 0;
				failedCount = 0;
				foreach (DataRow row in ResultDataTable.Rows)
				{
					string text = row["Status"].ToString();
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = text;
					masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
					((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle).Color = (("Failed".Equals(text)) ? Color.Red : Color.Green);
					((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle).Font.Color = ExcelKnownColors.White;
					((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle).HorizontalAlignment = ExcelHAlign.HAlignCenter;
					((IExtendedFormat)masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle).FillPattern = ExcelPattern.Solid;
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
					masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
					rowIndex++;
					if ("Failed".Equals(text))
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
				_logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Errors are caught here, so one bad row is marked Failed with the message and the upload
		/// loop moves on to the next row.
		/// </summary>
		private void Upload(DataRow row)
		{
			try
			{
				string text = row["TransactionType"].ToString();
				if (string.IsNullOrWhiteSpace(text))
				{
					throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
				}
				string request = string.Empty;
				// Only "MASTER" is accepted, ignoring case. Any other transaction type fails the
				// row.
				if (text.ToUpper() == "MASTER")
				{
					request = GetMasterRequest(row);
				}
				else
				{
					throw new Exception("Invalid Transaction Type.");
				}
				// An empty request is not sent, and the row keeps whatever status it already had.
				if (!string.IsNullOrWhiteSpace(request))
				{
					uiHelper.SendRequest(row, request);
				}
			}
			catch (Exception ex)
			{
				string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				row["StatusComments"] = message;
				row["Status"] = "Failed";
				_logger.Error(message);
			}
		}

		private string GetMasterRequest(DataRow row)
		{
			try
			{
				string result = string.Empty;
				string text = row["Tally_Parent_Name"].ToString();
				// The comparison is exact and case-sensitive. Only these two group names use the
				// party template with address, state and GSTIN; every other parent uses the
				// purchase/sales template.
				if ("Sundry Creditors".Equals(text) || "Sundry Debtors".Equals(text))
				{
					result = CreateSupplierCustomerLedgerRequest(row);
				}
				else
				{
					result = CreatePurchaseSalesLedgerRequest(row);
				}
				return result;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting master request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private string CreateSupplierCustomerLedgerRequest(DataRow row)
		{
			try
			{
				// The XML skeleton is an embedded resource of this assembly. Placeholders are
				// replaced by plain string substitution after each value passes through
				// HandleSpecialCharacterForRequest.
				StreamReader streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml"));
				string text;
				using (streamReader)
				{
					text = streamReader.ReadToEnd();
				}
				text = text.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
				text = text.Replace("@PartyName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
				text = text.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
				text = text.Replace("@PartyParentGroup", stringUtility.HandleSpecialCharacterForRequest(row["Tally_Parent_Name"].ToString()));
				text = text.Replace("@PartyState", stringUtility.HandleSpecialCharacterForRequest(row["State"].ToString()));
				text = text.Replace("@Address1", stringUtility.HandleSpecialCharacterForRequest(row["Address1"].ToString()));
				text = text.Replace("@Address2", stringUtility.HandleSpecialCharacterForRequest(row["Address2"].ToString()));
				text = text.Replace("@Address3", stringUtility.HandleSpecialCharacterForRequest(row["Address3"].ToString()));
				text = text.Replace("@Address4", stringUtility.HandleSpecialCharacterForRequest(row["Address4"].ToString()));
				text = text.Replace("@Pincode", stringUtility.HandleSpecialCharacterForRequest(row["PinCode"].ToString()));
				text = text.Replace("@GSTRegisterationType", stringUtility.HandleSpecialCharacterForRequest(row["GST_Registration_Type"].ToString()));
				text = text.Replace("@PARTYGSTIN", stringUtility.HandleSpecialCharacterForRequest(row["PartyGSTIN"].ToString()));
				// Credit takes precedence and stays positive, while Debit is used only when the
				// credit is zero and is negated. For example, Credit 250 sends 250, and a blank
				// Credit with Debit 400 sends -400.
				decimal d = 0m;
				if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
				{
					decimal.TryParse(row["Credit"].ToString(), out d);
				}
				if (d == decimal.Zero && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
				{
					decimal.TryParse(row["Debit"].ToString(), out d);
					d = decimal.MinusOne * d;
				}
				text = text.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(d.ToString()));
				return text;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private string CreatePurchaseSalesLedgerRequest(DataRow row)
		{
			try
			{
				StreamReader streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml"));
				string text;
				using (streamReader)
				{
					text = streamReader.ReadToEnd();
				}
				text = text.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
				text = text.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
				text = text.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
				text = text.Replace("@Parent", stringUtility.HandleSpecialCharacterForRequest(row["Tally_Parent_Name"].ToString()));
				text = text.Replace("@GSTApplicable", stringUtility.HandleSpecialCharacterForRequest(row["IsGstApplicable"].ToString()));
				text = text.Replace("@InventoryAffected", stringUtility.HandleSpecialCharacterForRequest(row["InventoryAffected"].ToString()));
				text = text.Replace("@HSNName", stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));
				// A GstRate that does not parse becomes 0. The rate is split evenly between the
				// two halves, so 18 sends SGST 9, CGST 9 and GST 18, and 5 sends 2.5 each.
				string value = row["GstRate"].ToString();
				decimal result = default(decimal);
				decimal.TryParse(value, out result);
				text = text.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((result / new decimal(2)).ToString()));
				text = text.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((result / new decimal(2)).ToString()));
				text = text.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest(result.ToString()));
				decimal d = 0m;
				if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
				{
					decimal.TryParse(row["Credit"].ToString(), out d);
				}
				if (d == decimal.Zero && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
				{
					decimal.TryParse(row["Debit"].ToString(), out d);
					d = decimal.MinusOne * d;
				}
				text = text.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(d.ToString()));
				return text;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void btnUpload_Click(object sender, EventArgs e)
		{
			try
			{
				// Runs the full verification first without the success popup, and returns when it
				// fails because the error has already been shown.
				if (!PopulateResultDataTableAndValidateData(showSuccessPopUp: false))
				{
					return;
				}
				if (ResultDataTable.Rows.Count == 0)
				{
					ShowErrorMessage("No data found to upload. Kindly enter valid data.", showDetailException: true);
					return;
				}
				ShowProgressBar("Upload", ResultDataTable.Rows.Count);
				// Done before the rows are sent, so the template on disk keeps the layout even if
				// the upload fails later.
				SaveAndClearTemplateFile();
				string outputFilePath = Path.Combine(AppDataFolder, "Output");
				string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
				outputFilePath = Path.Combine(outputFilePath, fileName);
				int rowNumber = 1;
				foreach (DataRow row in ResultDataTable.Rows)
				{
					_logger.Info($"*****************START PROCESSING ROW #{rowNumber}***********************");
					// Validation runs first and can change Status, so rows that leave NotStarted
					// are skipped. The row counter in the log advances only for rows actually
					// processed.
					Validator.Validate(row, EntityMetadata);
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
					Upload(row);
					IncrementProgressBarValue(1);
					_logger.Info($"*****************END PROCESSING ROW #{rowNumber}***********************");
					rowNumber++;
				}
				// The counts are discarded; this call is made for the status cells and colours it
				// writes.
				PopulateUploadStatusDetails(out var _, out var _);
				ResetProgressBar();
				if (ledgersMap.ContainsKey("ALL"))
				{
					// Reloads every ledger after the upload, so the ledgers just created in Tally
					// are flagged as already existing in later checks.
					ledgersMap["ALL"] = new LedgerBL().GetAllLedgers();
				}
				uiHelper.Export(outputFilePath, ResultDataTable);
				if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					Process.Start(outputFilePath);
				}
			}
			catch (BlankColumnNameException ex)
			{
				_logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, showDetailException: true);
			}
			catch (DuplicateColumnException ex)
			{
				_logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, showDetailException: true);
			}
			catch (Exception ex)
			{
				string text = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
		{
			try
			{
				// Copies the checkbox state into the flag the cell handlers read.
				// InitializeComponent sets Checked before subscribing, so this first runs when the
				// Load handler unchecks the box.
				doRunTimeChecks = cbRunTimeChecks.Checked;
			}
			catch (Exception ex)
			{
				string text = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void SaveTemplateFile()
		{
			try
			{
				// The company folder is created first, so the save does not fail on a first
				// upload. Errors are only logged.
				fileUtility.CreateFolder(CompanyTemplateFolderPath);
				masterDataSpreadSheet.SaveAs(CompanyTemplateFilePath);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		private void SaveInputFile(string inputFilePath)
		{
			try
			{
				masterDataSpreadSheet.SaveAs(inputFilePath);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Trims the text in a column headed "Parent" or "Name"; any other columnName is ignored.
		/// Rows are processed from row 3 and stop at the first entirely blank row.
		/// </summary>
		private void TrimColumnValues(string columnName)
		{
			try
			{
				if (((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count() == 0)
				{
					return;
				}
				if (string.IsNullOrWhiteSpace(columnName))
				{
					return;
				}
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				int targetColumnIndex = -1;
				for (int i = 0; i < columnCount; i++)
				{
					if (columnName.Equals("Parent") && "Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						targetColumnIndex = i + 1;
						break;
					}
					if (columnName.Equals("Name") && "Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						targetColumnIndex = i + 1;
						break;
					}
				}
				if (targetColumnIndex != -1)
				{
					int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
					for (int j = actualDataStartRow; j < rowCount + 1; j++)
					{
						if (masterDataSpreadSheet.ActiveSheet.Range[j, 1, j, columnCount].IsBlank)
						{
							break;
						}
						string displayText = masterDataSpreadSheet.ActiveSheet.Range[j, targetColumnIndex].DisplayText;
						if (displayText != null)
						{
							masterDataSpreadSheet.ActiveSheet.Range[j, targetColumnIndex].Value = displayText.Trim();
							masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, targetColumnIndex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// A new loader, uploader and validator are built on every call, so each one works with the
		/// file path just stored in EntityMetadata.FilePath.
		/// </summary>
		private void SetPreProcessors()
		{
			try
			{
				PreProcessorLoader = new QbToTallyMasterDataPreProcessorLoader(EntityMetadata, inputLedgers);
				PreProcessorUploader = new MasterDataPreProcessorUploader(EntityMetadata);
				Validator = new global::PreProcessorUploader.PreProcessorUploader.Validator.QbToTallyMasterDataValidator();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void PopulateSummary()
		{
			try
			{
				if (ResultDataTable != null)
				{
					lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Returns false with the first missing-column message. Otherwise it marks every faulty
		/// data cell with a comment and keeps checking, so one Verify reports every bad row.
		/// </summary>
		private bool ValidateInputDataAndSetError(out string errorMessage)
		{
			try
			{
				bool isValid = true;
				errorMessage = string.Empty;
				// Only these three indexes are reset before the rescan; the others keep earlier
				// values if their header is gone.
				statusColumnIndex = -1;
				statusCommentsColumnIndex = -1;
				gstRateColumnIndex = -1;
				// At least the header row must be in use; fewer than 2 used rows fails at once.
				if (((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count() < actualDataStartRow - 1)
				{
					errorMessage = "Master Data sheet is invalid and has does not have column values.";
					return false;
				}
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						tallyParentNameColumnIndex = i + 1;
					}
					else if ("Qb_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						qbParentNameColumnIndex = i + 1;
					}
					else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						nameColumnIndex = i + 1;
					}
					else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusColumnIndex = i + 1;
					}
					else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						statusCommentsColumnIndex = i + 1;
					}
					else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						stateNameColumnIndex = i + 1;
					}
					else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						countryNameColumnIndex = i + 1;
					}
					else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRegistrationTypeColumnIndex = i + 1;
					}
					else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						isGstApplicableColumnIndex = i + 1;
					}
					else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						inventoryAffectedColumnIndex = i + 1;
					}
					else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						gstRateColumnIndex = i + 1;
					}
					else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						creditOpeningBalanceColumnIndex = i + 1;
					}
					else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						debitOpeningBalanceColumnIndex = i + 1;
					}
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
				if (tallyParentNameColumnIndex == -1)
				{
					errorMessage = "Tally_Parent_Name column does not exists.";
					return false;
				}
				if (qbParentNameColumnIndex == -1)
				{
					errorMessage = "QB_Parent Name column does not exists.";
					return false;
				}
				if (nameColumnIndex == -1)
				{
					errorMessage = "Name column does not exists.";
					return false;
				}
				if (stateNameColumnIndex == -1)
				{
					errorMessage = "State column does not exists";
					return false;
				}
				if (countryNameColumnIndex == -1)
				{
					errorMessage = "Country column does not exists";
					return false;
				}
				if (gstRegistrationTypeColumnIndex == -1)
				{
					errorMessage = "GST Registration Type column does not exists";
					return false;
				}
				if (isGstApplicableColumnIndex == -1)
				{
					errorMessage = "Is GST Applicable column does not exists";
					return false;
				}
				if (inventoryAffectedColumnIndex == -1)
				{
					errorMessage = "Inventory Affected column does not exists";
					return false;
				}
				if (gstRateColumnIndex == -1)
				{
					errorMessage = "GSTRate column does not exists.";
					return false;
				}
				if (creditOpeningBalanceColumnIndex == -1)
				{
					errorMessage = "Opening Balance Credit column does not exists.";
					return false;
				}
				if (debitOpeningBalanceColumnIndex == -1)
				{
					errorMessage = "Opening Balance Debit column does not exists.";
					return false;
				}
				int rowCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count();
				// Rows are checked from 3 until the first row that is entirely blank, so rows
				// after a gap are not checked.
				for (int j = actualDataStartRow; j < rowCount + 1 && !masterDataSpreadSheet.ActiveSheet.Range[j, 1, j, columnCount].IsBlank; j++)
				{
					if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[j, nameColumnIndex].DisplayText))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, nameColumnIndex].AddComment();
						comment.Text = "Kindly select valid Name.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, nameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
					if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[j, tallyParentNameColumnIndex].DisplayText))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, tallyParentNameColumnIndex].AddComment();
						comment.Text = "Kindly select valid tally parent name.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, tallyParentNameColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
					decimal creditBalance = default(decimal);
					decimal debitBalance = default(decimal);
					string creditText = masterDataSpreadSheet.ActiveSheet.Range[j, creditOpeningBalanceColumnIndex].DisplayText;
					string debitText = masterDataSpreadSheet.ActiveSheet.Range[j, debitOpeningBalanceColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(creditText) && !decimal.TryParse(creditText, out creditBalance))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, creditOpeningBalanceColumnIndex].AddComment();
						comment.Text = "Kindly enter valid credit opening balance.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, creditOpeningBalanceColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
					if (!string.IsNullOrWhiteSpace(debitText) && !decimal.TryParse(debitText, out debitBalance))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, debitOpeningBalanceColumnIndex].AddComment();
						comment.Text = "Kindly enter valid debit opening balance.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, debitOpeningBalanceColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
					// A row may carry an opening balance on only one side. When both parse to
					// non-zero values, the comment goes on the Credit cell.
					if (creditBalance != decimal.Zero && debitBalance != decimal.Zero)
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, creditOpeningBalanceColumnIndex].AddComment();
						comment.Text = "Kindly enter valid credit opening balance.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, creditOpeningBalanceColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
					string statusText = masterDataSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].DisplayText;
					// A status other than blank or NotStarted means the row came from an earlier
					// upload; those rows must be reloaded or cleared before verifying again.
					if (!string.IsNullOrWhiteSpace(statusText) && !"NotStarted".Equals(statusText))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[j, statusColumnIndex].AddComment();
						comment.Text = "Status value is incorrect. It should be NotStarted or blank.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, statusColumnIndex);
						errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
						isValid = false;
					}
				}
				if (!ValidationInputLedgers())
				{
					errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
					isValid = false;
				}
				return isValid;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private bool ValidationInputLedgers()
		{
			try
			{
				// GetInputLedgers is read for the column values the loader collected, and First
				// throws if there is no entry for that key. Names are upper-cased, so Except and
				// Intersect compare them without regard to case.
				List<string> inputParentNames = (from l in PreProcessorLoader.GetInputLedgers().First((KeyValuePair<string, List<string>> l) => "Tally_Parent_Name".Equals(l.Key)).Value
					select l.ToUpper()).ToList();
				List<string> inputNames = (from l in PreProcessorLoader.GetInputLedgers().First((KeyValuePair<string, List<string>> l) => "Name".Equals(l.Key)).Value
					select l.ToUpper()).ToList();
				List<string> groupNames = ledgersMap["AllGroupNames"].Select((Ledger l) => l.Name.ToUpper()).ToList();
				List<string> ledgerNames = ledgersMap["ALL"].Select((Ledger l) => l.Name.ToUpper()).ToList();
				// The set difference gives the parents that are not Tally groups, and the
				// intersection gives the names that already exist. For example, inputs {A, B}
				// against groups {A} leave {B} invalid.
				List<string> invalidParentNames = inputParentNames.Except(groupNames).ToList();
				List<string> existingNames = inputNames.Intersect(ledgerNames).ToList();
				bool result = true;
				int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				for (int i = actualDataStartRow; i <= rowCount && !masterDataSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank; i++)
				{
					string parentName = masterDataSpreadSheet.ActiveSheet.Range[i, tallyParentNameColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(parentName) && invalidParentNames.Contains(parentName.ToUpper()))
					{
						invalidInputParentNames.Add(parentName);
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[i, tallyParentNameColumnIndex].AddComment();
						comment.Text = "Kindly select valid tally parent name.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(i, tallyParentNameColumnIndex);
						result = false;
					}
					string name = masterDataSpreadSheet.ActiveSheet.Range[i, nameColumnIndex].DisplayText;
					if (!string.IsNullOrWhiteSpace(name) && existingNames.Contains(name.ToUpper()))
					{
						ITextBox comment = masterDataSpreadSheet.ActiveSheet.Range[i, nameColumnIndex].AddComment();
						comment.Text = "Name is already available in tally.";
						masterDataSpreadSheet.ActiveGrid.InvalidateCell(i, nameColumnIndex);
						result = false;
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// The sequence is: save the company template, save the grid to a timestamped CSV, point
		/// EntityMetadata at it, build new pre-processors, check the schema, read the rows, clear
		/// all comments, then re-validate. It returns false after showing the message, and header
		/// exceptions are logged and rethrown for the button handlers.
		/// </summary>
		private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
		{
			try
			{
				ResetRowAndColumnValidationIndex();
				SaveTemplateFile();
				string inputFilePath = Path.Combine(AppDataFolder, "Input");
				string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
				inputFilePath = Path.Combine(inputFilePath, fileName);
				SaveInputFile(inputFilePath);
				EntityMetadata.FilePath = inputFilePath;
				SetPreProcessors();
				ResultDataTable = PreProcessorLoader.CreateTableSchema();
				if (!PreProcessorLoader.ValidateInput(ResultDataTable, out var errorMessage))
				{
					ShowErrorMessage(errorMessage, showDetailException: true);
					return false;
				}
				if (showSuccessPopUp)
				{
					TrimColumnValues("Name");
					TrimColumnValues("Parent");
					// Saved again and the table rebuilt from that file, because the loader keeps
					// the rows it read when the table was first built.
					SaveInputFile(inputFilePath);
					ResultDataTable = PreProcessorLoader.CreateTableSchema();
				}
				PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
				PopulateSummary();
				// Old comments are cleared after the table is read, so only the problems found by
				// the checks below remain visible.
				masterDataSpreadSheet.ActiveSheet.Comments.Clear();
				((Control)masterDataSpreadSheet.ActiveGrid).Invalidate();
				if (!ValidateInputDataAndSetError(out errorMessage))
				{
					ShowErrorMessage(errorMessage, showDetailException: true);
					return false;
				}
				if (showSuccessPopUp)
				{
					ShowSuccessMessage("Verification process is completed successfully. No Error found.");
				}
				return true;
			}
			catch (BlankColumnNameException ex)
			{
				string text = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				throw;
			}
			catch (DuplicateColumnException ex)
			{
				string text = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				throw;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Errors, such as a value past the maximum, are logged and ignored so the progress display
		/// never stops the work.
		/// </summary>
		private void IncrementProgressBarValue(int value)
		{
			try
			{
				progressBar.Value += value;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
			}
		}

		private void ResetProgressBarValue(string actionName)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(actionName))
				{
					ActionName = actionName;
				}
				progressBar.Value = 0;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Supplies the bar's custom text. With IsFullMessage set, only the action name is shown.
		/// Otherwise it counts records; for example, 4 of 10 during Upload reads "Upload: 4 out of
		/// 10 records are processed.", with " Refreshing.." added once the value reaches the total.
		/// </summary>
		private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
		{
			try
			{
				if (IsFullMessage)
				{
					e.Text = ActionName;
				}
				else if (progressBar.Value < TotalRecordsCount)
				{
					e.Text = $"{ActionName}: {progressBar.Value} out of {TotalRecordsCount} records are processed.";
				}
				else
				{
					e.Text = $"{ActionName}: {progressBar.Value} out of {TotalRecordsCount} records are processed. Refreshing..";
				}
				e.Handled = true;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
			}
		}

		/// <summary>
		/// Sets the text state before the maximum and value, so the ValueChanged event raised by
		/// resetting to 0 already uses the new action.
		/// </summary>
		private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
		{
			try
			{
				ActionName = actionName;
				TotalRecordsCount = totalRecordsCount;
				IsFullMessage = isFullMessage;
				progressBar.Maximum = totalRecordsCount;
				progressBar.Value = 0;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		/// <summary>
		/// Switches to full-message mode before zeroing the bar, so it shows "No Action In
		/// Progress." instead of a record count.
		/// </summary>
		private void ResetProgressBar()
		{
			try
			{
				IsFullMessage = true;
				ResetProgressBarValue("No Action In Progress.");
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
			}
		}

		private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				string text = e.ClickedItem.Text;
				((Control)splitGenericActoions).Text = text;
				switch (text)
				{
					case "Load Failed Entries":
						ReloadFailedEntries();
						break;
					case "View Parent Map":
						OpenViewLedgerMapForm();
						break;
					case "Apply Parent Map":
						ApplyLedgerMap();
						break;
					case "Remove Already Available Ledgers":
						RemoveAlreadyAvailableLedgers();
						break;
				}
			}
			catch (Exception ex)
			{
				string message = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(message);
				ShowErrorMessage(message);
			}
		}

		/// <summary>
		/// Reads the current sheet through the loader, deletes every data row whose Name already
		/// exists among the Tally ledgers, and reopens the result from a new .xlsx file.
		/// </summary>
		private void RemoveAlreadyAvailableLedgers()
		{
			try
			{
				removeAlreadyExistsLedgerCalled = true;
				SaveTemplateFile();
				string inputFilePath = Path.Combine(AppDataFolder, "Input");
				string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
				inputFilePath = Path.Combine(inputFilePath, fileName);
				SaveInputFile(inputFilePath);
				EntityMetadata.FilePath = inputFilePath;
				SetPreProcessors();
				ResultDataTable = PreProcessorLoader.CreateTableSchema();
				PreProcessorLoader.ReadData(ResultDataTable, string.Empty);
				List<string> ledgerNames = (from l in PreProcessorLoader.GetInputLedgers().First((KeyValuePair<string, List<string>> l) => "Name".Equals(l.Key)).Value
					select l.ToUpper()).ToList();
				ILedgerBL ledgerBL = new LedgerBL();
				if (!ledgersMap.ContainsKey("ALL"))
				{
					ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
				}
				List<string> allLedgerNames = ledgersMap["ALL"].Select((Ledger l) => l.Name.ToUpper()).ToList();
				List<string> existingNames = ledgerNames.Intersect(allLedgerNames).ToList();
				int rowIndex = actualDataStartRow;
				// After a delete the rows shift up, so rowIndex is stepped back to check the row
				// that moved into place. The bound is fixed from the table's row count before any
				// rows are deleted.
				while (rowIndex < actualDataStartRow + ResultDataTable.Rows.Count)
				{
					string value = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(value) && existingNames.Contains(value.ToUpper()))
					{
						masterDataSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
						rowIndex--;
					}
					rowIndex++;
				}
				inputFilePath = Path.Combine(AppDataFolder, "Input");
				fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
				inputFilePath = Path.Combine(inputFilePath, fileName);
				// Saving and reopening raises WorkbookLoaded, which re-applies the sheet setup.
				// The flag set above keeps the imported ledgers from being written back.
				masterDataSpreadSheet.Workbook.SaveAs(inputFilePath);
				masterDataSpreadSheet.Open(inputFilePath);
				lblTotalRecord.Text = "Total Records: ";
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while deleting already available ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Passes the distinct QuickBooks parents that have no map entry to ParentLedgerMapForm,
		/// and reloads the map when that form reports a save.
		/// </summary>
		private void OpenViewLedgerMapForm()
		{
			try
			{
				List<string> currentParentsWithMissingTallyLedger = GetCurrentParentsWithMissingTallyLedger();
				ParentLedgerMapForm parentLedgerMapForm = new ParentLedgerMapForm(EntityMetadata, currentParentsWithMissingTallyLedger);
				parentLedgerMapForm.LedgerMapSaved += ParentLedgerMapForm_LedgerMapSaved;
				parentLedgerMapForm.Show();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while opening view ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// For each data row, the trimmed QuickBooks parent is looked up in the saved map, and when
		/// it has a non-blank Tally name, that name overwrites the row's Tally_Parent_Name.
		/// Unmapped rows are left unchanged.
		/// </summary>
		private void ApplyLedgerMap()
		{
			try
			{
				int rowCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count();
				// A sheet with only the header row has nothing to map.
				if (rowCount <= 1)
				{
					return;
				}
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Qb_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						qbParentNameColumnIndex = i + 1;
					}
					else if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
					{
						tallyParentNameColumnIndex = i + 1;
					}
				}
				if (qbParentNameColumnIndex == -1 || tallyParentNameColumnIndex == -1)
				{
					return;
				}
				_logger.Info("Start reading parent ledger from the sheet.");
				for (int j = actualDataStartRow; j <= rowCount; j++)
				{
					string value = masterDataSpreadSheet.ActiveSheet.Range[j, qbParentNameColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(value))
					{
						value = value.Trim();
						if (qbTallyParentLedgerMap.ContainsKey(value) && !string.IsNullOrWhiteSpace(qbTallyParentLedgerMap[value]))
						{
							masterDataSpreadSheet.ActiveSheet.Range[j, tallyParentNameColumnIndex].Value = qbTallyParentLedgerMap[value].ToString();
							masterDataSpreadSheet.ActiveGrid.InvalidateCell(j, tallyParentNameColumnIndex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while applying ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Collects every trimmed, non-blank QuickBooks parent from row 3 down that matches neither
		/// a key nor a value of the map, with duplicates removed.
		/// </summary>
		private List<string> GetCurrentParentsWithMissingTallyLedger()
		{
			try
			{
				List<string> list = new List<string>();
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Columns).Count();
				int rowCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count();
				for (int i = 0; i < columnCount; i++)
				{
					if ("Qb_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Columns[i].DisplayText))
					{
						qbParentNameColumnIndex = i + 1;
						break;
					}
				}
				if (qbParentNameColumnIndex != -1)
				{
					_logger.Info("Start reading parent ledger from the sheet.");
					for (int j = actualDataStartRow; j <= rowCount; j++)
					{
						string value = masterDataSpreadSheet.ActiveSheet.Range[j, qbParentNameColumnIndex].Value;
						if (!string.IsNullOrWhiteSpace(value))
						{
							value = value.Trim();
							if (!HasMatchingTallyLedgerForParentLedger(value))
							{
								list.Add(value);
							}
						}
					}
				}
				list = list.Distinct().ToList();
				return list;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting current parent with missing ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// A blank name counts as matched. Otherwise a case-insensitive match against any map key
		/// or any map value returns true.
		/// </summary>
		private bool HasMatchingTallyLedgerForParentLedger(string parentLedgerName)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(parentLedgerName))
				{
					return true;
				}
				parentLedgerName = parentLedgerName.Trim();
				foreach (string key in qbTallyParentLedgerMap.Keys)
				{
					if (!string.IsNullOrWhiteSpace(key) && parentLedgerName.ToLower().Equals(key.ToLower()))
					{
						return true;
					}
				}
				foreach (string value in qbTallyParentLedgerMap.Values)
				{
					if (!string.IsNullOrWhiteSpace(value) && parentLedgerName.ToLower().Equals(value.ToLower()))
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while finding narration has matching ledger name or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void ParentLedgerMapForm_LedgerMapSaved(object sender, EventArgs e)
		{
			try
			{
				PopulateParentLedgerMap();
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while handling ParentLedgerMapForm_LedgerMapSaved event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Rebuilds the map from scratch, skipping entries with a blank source or destination. When
		/// a source appears more than once, the last entry wins, and a null result leaves the map
		/// empty.
		/// </summary>
		private void PopulateParentLedgerMap()
		{
			try
			{
				qbTallyParentLedgerMap.Clear();
				List<ILedgerMappingEntity> tallyLedgersMap = ((IUIHelper)new UIHelper()).GetTallyLedgersMap();
				if (tallyLedgersMap == null)
				{
					return;
				}
				_logger.Info($"ledgerMappingEntities Count: {tallyLedgersMap.Count}");
				foreach (ILedgerMappingEntity item in tallyLedgersMap)
				{
					if (!string.IsNullOrWhiteSpace(item.SourceLedgerName) && !string.IsNullOrWhiteSpace(item.DestinationLedgerName))
					{
						qbTallyParentLedgerMap[item.SourceLedgerName] = item.DestinationLedgerName;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while populating ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Scans the table-sized span of sheet rows from row 3 for a Status of exactly "Failed".
		/// </summary>
		private bool HasAnyFailedRecords()
		{
			try
			{
				bool result = false;
				for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
				{
					string value = masterDataSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(value) && "Failed".Equals(value))
					{
						result = true;
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				string text = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				throw;
			}
		}

		/// <summary>
		/// Keeps only Failed rows and rows with a blank Status, deleting the rest, and reopens the
		/// result from a new .xlsx file so the user can correct and re-upload them.
		/// </summary>
		private void ReloadFailedEntries()
		{
			try
			{
				if (!HasAnyFailedRecords())
				{
					ShowSuccessMessage("There are no Failed records in Sheet.");
					return;
				}
				for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
				{
					string value = masterDataSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
					if (!string.IsNullOrWhiteSpace(value) && !"Failed".Equals(value))
					{
						// Stepping i back after the delete rechecks the row that shifted into
						// place.
						masterDataSpreadSheet.ActiveSheet.DeleteRow(i);
						i--;
					}
				}
				string inputFilePath = Path.Combine(AppDataFolder, "Input");
				string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
				inputFilePath = Path.Combine(inputFilePath, fileName);
				masterDataSpreadSheet.Workbook.SaveAs(inputFilePath);
				masterDataSpreadSheet.Open(inputFilePath);
			}
			catch (Exception ex)
			{
				string text = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				throw;
			}
		}

		/// <summary>
		/// Reopens whichever template the new toggle state selects, then refreshes the ledger lists
		/// and the drop-down sheets in that template file and resets the record count label.
		/// </summary>
		private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
		{
			try
			{
				masterDataSpreadSheet.Open(CsvTemplateFilePath);
				PopulateRequiredLedgers();
				SetTallyParentNameDropDownValues();
				SetStateNameDropDownValues();
				SetGstRegisterationDropDownValues();
				SetIsGstApplicablesDropDownValues();
				SetInventoryAffectedDropDownValues();
				ResetSummary();
			}
			catch (Exception ex)
			{
				string text = "Exception while resetting the master data spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		private void ResetSummary()
		{
			try
			{
				lblTotalRecord.Text = "Total Records: ";
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		private void btnShowValidationErrors_Click(object sender, EventArgs e)
		{
			try
			{
				ShowValidationErrorMessage();
			}
			catch (Exception ex)
			{
				string text = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		/// <summary>
		/// Sends the next Show Val. Errors search back to cell (1, 1).
		/// </summary>
		private void ResetRowAndColumnValidationIndex()
		{
			try
			{
				currentRowValidationIndex = 1;
				currentColumnValidationIndex = 1;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Searches row by row from the saved cursor for the next cell that has a comment and moves
		/// the grid's current cell there. The column cursor then advances by one, so the next press
		/// continues after that cell.
		/// </summary>
		private void ShowValidationErrorMessage()
		{
			try
			{
				int rowCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Rows).Count();
				int columnCount = ((IEnumerable<IRange>)masterDataSpreadSheet.ActiveSheet.UsedRange.Columns).Count();
				bool found = false;
				for (int i = currentRowValidationIndex; i <= rowCount; i++)
				{
					for (int j = currentColumnValidationIndex; j <= columnCount; j++)
					{
						if (masterDataSpreadSheet.ActiveSheet.Range[i, j].Comment != null)
						{
							found = true;
							currentRowValidationIndex = i;
							currentColumnValidationIndex = j;
							break;
						}
					}
					if (found)
					{
						break;
					}
					// After a row with no hit, the column cursor returns to 1 so the next row is
					// scanned from its start. When nothing is found to the end, both cursors are
					// 1, so the next press starts again from the top.
					ResetRowAndColumnValidationIndex();
				}
				if (found)
				{
					masterDataSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
					currentColumnValidationIndex++;
				}
				else
				{
					ShowSuccessMessage("There are no more validation errors.");
				}
			}
			catch (Exception ex)
			{
				string text = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
				_logger.Error(text);
				ShowErrorMessage(text);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the ribbon, spreadsheet, buttons, progress bar, toggle and checkbox, and wires
		/// their events. The checkbox is set to checked before its CheckStateChanged handler is
		/// attached, so that assignment does not reach doRunTimeChecks.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
			Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
			Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
			Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
			Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
			Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection = new Syncfusion.Windows.Forms.Tools.SliderCollection();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(JaldeTix.QBToTally.QuickBooksTallyMasterDataImportForm));
			this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
			this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
			this.tsiViewParentMap = new Syncfusion.Windows.Forms.Tools.toolstripitem();
			this.tsiApplyParentMap = new Syncfusion.Windows.Forms.Tools.toolstripitem();
			this.tsiRemoveAlreadyAvailableLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
			this.masterDataSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
			this.masterDataSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
			this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
			this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
			this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
			this.lblTotalRecord = new System.Windows.Forms.Label();
			this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
			this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
			this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
			((System.ComponentModel.ISupportInitialize)(this.masterDataSpreadsheetRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
			base.SuspendLayout();
			this.splitGenericActoions.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
			this.splitGenericActoions.DropDownItems.Add(this.tsiLoadFailedEntries);
			this.splitGenericActoions.DropDownItems.Add(this.tsiViewParentMap);
			this.splitGenericActoions.DropDownItems.Add(this.tsiApplyParentMap);
			this.splitGenericActoions.DropDownItems.Add(this.tsiRemoveAlreadyAvailableLedgers);
			this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
			this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
			this.splitGenericActoions.Location = new System.Drawing.Point(393, 475);
			this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
			this.splitGenericActoions.Name = "splitGenericActoions";
			splitButtonRenderer.SplitButton = this.splitGenericActoions;
			this.splitGenericActoions.Renderer = splitButtonRenderer;
			this.splitGenericActoions.ShowDropDownOnButtonClick = true;
			this.splitGenericActoions.Size = new System.Drawing.Size(227, 33);
			this.splitGenericActoions.TabIndex = 118;
			this.splitGenericActoions.Text = "Load Failed Entries";
			this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(splitGenericActoions_DropDowItemClicked);
			this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
			this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
			this.tsiLoadFailedEntries.Text = "Load Failed Entries";
			this.tsiViewParentMap.Name = "tsiViewParentMap";
			this.tsiViewParentMap.Size = new System.Drawing.Size(23, 23);
			this.tsiViewParentMap.Text = "View Parent Map";
			this.tsiApplyParentMap.Name = "tsiApplyParentMap";
			this.tsiApplyParentMap.Size = new System.Drawing.Size(23, 23);
			this.tsiApplyParentMap.Text = "Apply Parent Map";
			this.tsiRemoveAlreadyAvailableLedgers.Name = "tsiRemoveAlreadyAvailableLedgers";
			this.tsiRemoveAlreadyAvailableLedgers.Size = new System.Drawing.Size(23, 23);
			this.tsiRemoveAlreadyAvailableLedgers.Text = "Remove Already Available Ledgers";
			this.masterDataSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.masterDataSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
			this.masterDataSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25f);
			this.masterDataSpreadsheetRibbon.HideMenuButtonToolTip = true;
			this.masterDataSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
			this.masterDataSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
			this.masterDataSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.masterDataSpreadsheetRibbon.MenuButtonText = "FILE";
			this.masterDataSpreadsheetRibbon.MenuButtonWidth = 60;
			this.masterDataSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
			this.masterDataSpreadsheetRibbon.Name = "masterDataSpreadsheetRibbon";
			this.masterDataSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Blue;
			this.masterDataSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
			this.masterDataSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
			this.masterDataSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
			this.masterDataSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.masterDataSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
			this.masterDataSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
			this.masterDataSpreadsheetRibbon.ShowMinimizeButton = false;
			this.masterDataSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
			this.masterDataSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
			this.masterDataSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
			this.masterDataSpreadsheetRibbon.Spreadsheet = this.masterDataSpreadSheet;
			this.masterDataSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
			this.masterDataSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
			this.masterDataSpreadsheetRibbon.TabIndex = 101;
			this.masterDataSpreadsheetRibbon.Text = "Purchase.xlsx";
			this.masterDataSpreadsheetRibbon.ThemeName = "Default";
			this.masterDataSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.masterDataSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.masterDataSpreadSheet.AllowCellContextMenu = true;
			this.masterDataSpreadSheet.AllowDrop = true;
			this.masterDataSpreadSheet.AllowExtendRowColumnCount = true;
			this.masterDataSpreadSheet.AllowFiltering = true;
			this.masterDataSpreadSheet.AllowFormulaRangeSelection = true;
			this.masterDataSpreadSheet.AllowTabItemContextMenu = true;
			this.masterDataSpreadSheet.AllowZooming = true;
			this.masterDataSpreadSheet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.masterDataSpreadSheet.BaseThemeName = "";
			spreadsheetCopyPaste.AllowPasteOptionPopup = true;
			spreadsheetCopyPaste.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
			this.masterDataSpreadSheet.CopyPaste = spreadsheetCopyPaste;
			this.masterDataSpreadSheet.DefaultColumnCount = 101;
			this.masterDataSpreadSheet.DefaultRowCount = 1001;
			this.masterDataSpreadSheet.DisplayAlerts = true;
			this.masterDataSpreadSheet.FileName = "Book27";
			this.masterDataSpreadSheet.FormulaBarVisibility = true;
			formulaRangeSelectionController.AllowMouseSelection = true;
			formulaRangeSelectionController.AllowSelectionOnEditing = true;
			this.masterDataSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController;
			this.masterDataSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
			this.masterDataSpreadSheet.Location = new System.Drawing.Point(0, 156);
			this.masterDataSpreadSheet.Name = "masterDataSpreadSheet";
			this.masterDataSpreadSheet.SelectedTabIndex = 0;
			this.masterDataSpreadSheet.SelectedTabItem = null;
			this.masterDataSpreadSheet.ShowBusyIndicator = true;
			this.masterDataSpreadSheet.Size = new System.Drawing.Size(1244, 289);
			this.masterDataSpreadSheet.TabIndex = 102;
			this.masterDataSpreadSheet.TabItemContextMenu = null;
			this.masterDataSpreadSheet.ThemeName = "Default";
			this.masterDataSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(masterDataSpreadSheet_WorkbookLoaded);
			this.btnVerify.AccessibleName = "Button";
			this.btnVerify.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9f);
			this.btnVerify.Location = new System.Drawing.Point(867, 475);
			this.btnVerify.Name = "btnVerify";
			this.btnVerify.Size = new System.Drawing.Size(115, 33);
			this.btnVerify.TabIndex = 103;
			this.btnVerify.Text = "Verify";
			this.btnVerify.Click += new System.EventHandler(btnVerify_Click);
			this.btnUpload.AccessibleName = "Button";
			this.btnUpload.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnUpload.BackColor = System.Drawing.Color.Green;
			this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9f);
			this.btnUpload.ForeColor = System.Drawing.Color.White;
			this.btnUpload.Location = new System.Drawing.Point(988, 475);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new System.Drawing.Size(115, 33);
			this.btnUpload.Style.BackColor = System.Drawing.Color.Green;
			this.btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
			this.btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
			this.btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
			this.btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
			this.btnUpload.Style.ForeColor = System.Drawing.Color.White;
			this.btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
			this.btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
			this.btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
			this.btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
			this.btnUpload.TabIndex = 104;
			this.btnUpload.Text = "Upload";
			this.btnUpload.UseVisualStyleBackColor = false;
			this.btnUpload.Click += new System.EventHandler(btnUpload_Click);
			this.progressBar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Flat;
			this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016;
			this.progressBar.BackMultipleColors = new System.Drawing.Color[]
			{
				System.Drawing.Color.Red
			};
			this.progressBar.BackSegments = false;
			this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
			this.progressBar.BorderColor = System.Drawing.Color.LightGray;
			this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.progressBar.CustomText = "";
			this.progressBar.CustomWaitingRender = false;
			this.progressBar.FontColor = System.Drawing.Color.Blue;
			this.progressBar.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
			this.progressBar.ForegroundImage = null;
			this.progressBar.ForeSegments = false;
			this.progressBar.Location = new System.Drawing.Point(2, 451);
			this.progressBar.MultipleColors = new System.Drawing.Color[]
			{
				System.Drawing.Color.Empty
			};
			this.progressBar.Name = "progressBar";
			this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.WaitingEmbossed;
			this.progressBar.SegmentWidth = 12;
			this.progressBar.Size = new System.Drawing.Size(1242, 22);
			this.progressBar.TabIndex = 106;
			this.progressBar.Text = "progressBarAdv1";
			this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
			this.progressBar.TextShadow = false;
			this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
			this.progressBar.ThemeName = "Office2016White";
			this.progressBar.Value = 100;
			this.progressBar.WaitingGradientWidth = 400;
			this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(progressBar_ValueChanged);
			this.lblTotalRecord.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblTotalRecord.Location = new System.Drawing.Point(-1, 475);
			this.lblTotalRecord.Name = "lblTotalRecord";
			this.lblTotalRecord.Size = new System.Drawing.Size(101, 33);
			this.lblTotalRecord.TabIndex = 105;
			this.lblTotalRecord.Text = "Total Records: ";
			this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			activeStateCollection.Text = "Recent Format";
			this.toggleResetButton.ActiveState = activeStateCollection;
			this.toggleResetButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
			inactiveStateCollection.Text = "Default Format";
			this.toggleResetButton.InactiveState = inactiveStateCollection;
			this.toggleResetButton.Location = new System.Drawing.Point(1109, 475);
			this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
			this.toggleResetButton.Name = "toggleResetButton";
			this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
			sliderCollection.InactiveBackColor = System.Drawing.Color.FromArgb(150, 150, 150);
			sliderCollection.InactiveHoverColor = System.Drawing.Color.FromArgb(94, 94, 94);
			this.toggleResetButton.Slider = sliderCollection;
			this.toggleResetButton.TabIndex = 107;
			this.toggleResetButton.ThemeName = "Default";
			this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
			this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(toggleResetButton_ToggleStateChanged);
			this.cbRunTimeChecks.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
			this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
			this.cbRunTimeChecks.Checked = true;
			this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbRunTimeChecks.Location = new System.Drawing.Point(626, 475);
			this.cbRunTimeChecks.Name = "cbRunTimeChecks";
			this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
			this.cbRunTimeChecks.TabIndex = 108;
			this.cbRunTimeChecks.Text = "Runtime Checks";
			this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(cbRunTimeChecks_CheckStateChanged);
			this.btnShowValidationErrors.AccessibleName = "Button";
			this.btnShowValidationErrors.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9f);
			this.btnShowValidationErrors.Location = new System.Drawing.Point(747, 475);
			this.btnShowValidationErrors.Name = "btnShowValidationErrors";
			this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
			this.btnShowValidationErrors.TabIndex = 119;
			this.btnShowValidationErrors.Text = "Show Val. Errors";
			this.btnShowValidationErrors.Click += new System.EventHandler(btnShowValidationErrors_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LavenderBlush;
			base.ClientSize = new System.Drawing.Size(1244, 511);
			base.Controls.Add(this.btnShowValidationErrors);
			base.Controls.Add(this.splitGenericActoions);
			base.Controls.Add(this.cbRunTimeChecks);
			base.Controls.Add(this.toggleResetButton);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lblTotalRecord);
			base.Controls.Add(this.btnVerify);
			base.Controls.Add(this.btnUpload);
			base.Controls.Add(this.masterDataSpreadsheetRibbon);
			base.Controls.Add(this.masterDataSpreadSheet);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			this.Name = "QuickBooksTallyMasterDataImportForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MasterDataImportForm";
			base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			base.Load += new System.EventHandler(MasterDataImportForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.masterDataSpreadsheetRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
