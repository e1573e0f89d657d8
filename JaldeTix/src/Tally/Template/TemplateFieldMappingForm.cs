using BusinessEntity.Interface;
using BusinessLayer;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.Template
{
    /// <summary>
    /// First screen of every Excel template job: the file is picked, the template is named and each
    /// tool column is mapped to a column of the file. The mapping is kept per template name, so the
    /// same file layout is offered again next time. Each job gives its columns, the store of its
    /// mappings and the screen that follows.
    /// </summary>
    public abstract partial class TemplateFieldMappingForm : Form
    {
        protected readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected IEntityMetadata EntityMetadata;
        protected IFileUtility FileUtility;
        protected IUIHelper UiHelper;
        public Guid CompanyId { get; }
        private readonly string[] PririRaColumns;
        private readonly Dictionary<string, ComboBox> columnComboBoxes = new Dictionary<string, ComboBox>();
        private Dictionary<string, string> FieldMappingMap = new Dictionary<string, string>();
        protected DataTable TemplateDataTable { get; private set; }
        protected string TemplateFileName => txtTemplateFile.Text;
        private int rowNumber;
        private string columnNameForDebugging;

        protected TemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, string title, params string[] pririRaColumns)
        {
            InitializeComponent();
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            PririRaColumns = pririRaColumns;
            Text = title;
        }

        protected abstract List<string> GetTemplateNames();
        protected abstract Dictionary<string, string> GetFieldMappings(string templateName);
        /// <summary>
        /// Replaces the saved mapping of the template: every tool column is stored, a blank one too.
        /// </summary>
        protected abstract void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings);
        /// <summary>
        /// Builds what the next screen needs from TemplateDataTable and the mapping, and opens it.
        /// </summary>
        protected abstract void ShowNextForm(Dictionary<string, string> fieldMappings);

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void TemplateFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                pnlFieldMapping.RowCount = PririRaColumns.Length;
                foreach (string pririRaColumn in PririRaColumns)
                {
                    ComboBox comboBox = new ComboBox { Name = "cb" + pririRaColumn.Replace("_", ""), DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
                    pnlFieldMapping.Controls.Add(new Label { Text = pririRaColumn.Replace("_", " "), AutoSize = true, Anchor = AnchorStyles.Left });
                    pnlFieldMapping.Controls.Add(comboBox);
                    columnComboBoxes[pririRaColumn] = comboBox;
                }
                // The first saved template is offered, so its mapping is applied once the file is read.
                cbTemplateName.Items.AddRange(GetTemplateNames().Cast<object>().ToArray());
                if (cbTemplateName.Items.Count > 0)
                {
                    cbTemplateName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the template field mapping form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        private void cbTemplateName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FieldMappingMap = GetFieldMappings(cbTemplateName.Text);
                ApplyFieldMappings();
            }
            catch (Exception ex)
            {
                string message = "Exception while reading the template field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectTemplateFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Template File",
                    CheckFileExists = true,
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true
                };
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadTemplateFile(openFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while reading the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Reads the first sheet (or the csv) with its first row as header; blank rows are dropped.
        /// The columns of the file become the choices of every combo.
        /// </summary>
        private void LoadTemplateFile(string fileName)
        {
            DataTable dataTable = ".CSV".Equals(Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase)
                ? new CsvDataHelper().ReadExcelData(fileName)
                : new ExcelDataHelper().ReadExcelData(fileName, true).Tables[0];
            foreach (DataRow row in dataTable.Select().Where(r => r.ItemArray.All(v => string.IsNullOrWhiteSpace(v.ToString()))))
            {
                dataTable.Rows.Remove(row);
            }
            TemplateDataTable = dataTable;
            txtTemplateFile.Text = fileName;
            object[] columns = new object[] { string.Empty }.Concat(dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName)).ToArray();
            foreach (ComboBox comboBox in columnComboBoxes.Values)
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(columns);
            }
            ApplyFieldMappings();
        }

        private void ApplyFieldMappings()
        {
            foreach (var columnComboBox in columnComboBoxes)
            {
                FieldMappingMap.TryGetValue(columnComboBox.Key, out string templateColumn);
                columnComboBox.Value.SelectedItem = columnComboBox.Value.Items.Contains(templateColumn ?? string.Empty) ? templateColumn ?? string.Empty : null;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (TemplateDataTable == null)
                {
                    ShowErrorMessage("Kindly select the template file.", true);
                    return;
                }
                string templateName = cbTemplateName.Text.Trim();
                if (string.IsNullOrWhiteSpace(templateName))
                {
                    ShowErrorMessage("Kindly enter the template name.", true);
                    cbTemplateName.Focus();
                    return;
                }
                // The name becomes a folder under the company's template folder, so it may not be a path.
                if (templateName != Path.GetFileName(templateName) || templateName.Trim('.').Length == 0)
                {
                    ShowErrorMessage("Kindly enter a template name that is not a folder path.", true);
                    cbTemplateName.Focus();
                    return;
                }
                FieldMappingMap = columnComboBoxes.ToDictionary(c => c.Key, c => c.Value.SelectedItem?.ToString() ?? string.Empty);
                SaveFieldMappings(templateName, FieldMappingMap);
                ShowNextForm(FieldMappingMap);
                Close();
            }
            catch (TemplateDataLoadException tdle)
            {
                _logger.Error("Exception while loading the data. Exception: " + ExceptionUtility.GetExceptionDetail(tdle));
                ShowErrorMessage("Exception while loading the data. Exception: " + tdle.Message, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns a stored mapping list into the map of tool column to file column; a repeated tool
        /// column keeps the last one.
        /// </summary>
        protected static Dictionary<string, string> ToFieldMappingMap<T>(List<T> fieldMappings, Func<T, string> pririRaColumn, Func<T, string> templateColumn)
        {
            Dictionary<string, string> fieldMappingMap = new Dictionary<string, string>();
            foreach (T fieldMapping in fieldMappings ?? new List<T>())
            {
                fieldMappingMap[pririRaColumn(fieldMapping)] = templateColumn(fieldMapping);
            }
            return fieldMappingMap;
        }

        /// <summary>
        /// Runs the action on every row of the file; a failure stops the load and names the row (the
        /// header being row 1) and the column last read.
        /// </summary>
        protected void ForEachTemplateRow(Action<DataRow> action)
        {
            rowNumber = 0;
            try
            {
                foreach (DataRow row in TemplateDataTable.Rows)
                {
                    rowNumber++;
                    action(row);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating entities from template dt. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TemplateDataLoadException(rowNumber + 1, columnNameForDebugging);
            }
        }

        /// <summary>
        /// The text of the file column mapped to the tool column, or empty when it is not mapped.
        /// </summary>
        protected string GetValue(DataRow row, string pririRaColumn)
        {
            if (!FieldMappingMap.TryGetValue(pririRaColumn, out string templateColumn) || string.IsNullOrWhiteSpace(templateColumn))
            {
                return string.Empty;
            }
            columnNameForDebugging = templateColumn;
            return row[templateColumn].ToString().Trim();
        }

        /// <summary>
        /// A blank cell is zero; any other text must be a number.
        /// </summary>
        protected decimal GetAmount(DataRow row, string pririRaColumn)
        {
            string value = GetValue(row, pririRaColumn);
            return string.IsNullOrWhiteSpace(value) ? 0 : Convert.ToDecimal(value);
        }

        /// <summary>
        /// A blank cell gives no amount, which stays distinct from zero.
        /// </summary>
        protected decimal? GetOptionalAmount(DataRow row, string pririRaColumn)
        {
            return string.IsNullOrWhiteSpace(GetValue(row, pririRaColumn)) ? (decimal?)null : GetAmount(row, pririRaColumn);
        }

        protected DateTime? GetDate(DataRow row, string pririRaColumn)
        {
            string value = GetValue(row, pririRaColumn);
            return string.IsNullOrWhiteSpace(value) ? (DateTime?)null : Convert.ToDateTime(value);
        }

        /// <summary>
        /// In the by-column templates every file column that no tool column is mapped to is a ledger,
        /// its header the ledger name and its cells the amounts; blank cells are skipped.
        /// </summary>
        protected List<Tuple<string, decimal>> GetLedgerAmounts(DataRow row)
        {
            List<Tuple<string, decimal>> ledgerAmounts = new List<Tuple<string, decimal>>();
            foreach (DataColumn column in TemplateDataTable.Columns)
            {
                if (!FieldMappingMap.Values.Contains(column.ColumnName) && !string.IsNullOrWhiteSpace(row[column].ToString()))
                {
                    columnNameForDebugging = column.ColumnName;
                    ledgerAmounts.Add(Tuple.Create(column.ColumnName, Convert.ToDecimal(row[column].ToString())));
                }
            }
            return ledgerAmounts;
        }

        /// <summary>
        /// Tax ledgers of the company, fetched once and kept with the other ledgers of the metadata.
        /// </summary>
        protected bool IsTaxLedger(string ledgerName)
        {
            if (!EntityMetadata.Ledgers.ContainsKey("TaxLedger"))
            {
                EntityMetadata.Ledgers["TaxLedger"] = new LedgerBL().GetAllTaxesLedgers();
            }
            return EntityMetadata.Ledgers["TaxLedger"].Any(l => ledgerName.Equals(l.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
