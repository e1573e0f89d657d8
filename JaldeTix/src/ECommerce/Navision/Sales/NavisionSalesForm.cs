/*
 * Loads a Navision sales invoice export, taken from an Excel or CSV file the user picks, and turns
 * its item lines into SalesWithInventoryEntity objects shown in a SalesWithInventoryForm. The Load
 * click runs the whole path: company check, path check, reading the file into a DataTable,
 * scanning the rows above the item table for customer and invoice header values, trimming those
 * rows, then building entities and opening the next form. Helper methods log and rethrow, so the
 * click handlers log the error again and show it in a message box. FileKind and ShowInventoryForm
 * are virtual hooks for subclasses.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using log4net;

namespace JaldeTix.ECommerce.Navision.Sales
{
    public partial class NavisionSalesForm : Form
    {
        #region Private Member

        /// <summary>
        /// The initializer runs inside this class's constructor, so the logger is named after
        /// NavisionSalesForm even when a subclass is created.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected IEntityMetadata EntityMetadata;
        protected IFileUtility FileUtility;
        protected IUIHelper UiHelper;
        /// <summary>
        /// Used in the missing-file message and in the file dialog title.
        /// </summary>
        protected virtual string FileKind => "Sales";

        #endregion

        #region Constructor
        /// <summary>
        /// Stores the dependencies for the click handlers; they are passed on unchanged to
        /// SalesWithInventoryForm.
        /// </summary>
        public NavisionSalesForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            InitializeComponent();
        }
        #endregion

        #region Form Control Events
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                var message = string.Format("Exception while handling close click event. Exception: {0}",
                    ExceptionUtility.GetExceptionDetail(ex));
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// Every caller in this form passes true, so the full exception text reaches the user; with
        /// false a generic support message is shown instead.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show(
                        "There is some exception while running the application. Kindly contact the support.", "ERROR",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Exception while showing error message dialog. Exception: {0}",
                    ExceptionUtility.GetExceptionDetail(ex)));
                // If the dialog itself fails, the error is logged and rethrown to the calling
                // handler.
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Delegates to UiHelper; a failure is logged and rethrown so the Load handler
                // reports it.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Exception while matching Tally and PririRa Company. Exception: {0}",
                    ExceptionUtility.GetExceptionDetail(ex)));
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check comes before the path check, so a mismatch is reported even
                // when no file is chosen.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtNavisionSalesFile.Text))
                {
                    ShowErrorMessage("Kindly select Navision " + FileKind + " file.", true);
                    txtNavisionSalesFile.Focus();
                    return;
                }

                var dataTableFromNavisionSalesFile = GetDataTableFromNavisionSalesFile();
                string customerName = string.Empty, customerGstIn = string.Empty, placeofSupply = string.Empty, invoiceNumber = string.Empty;
                // Stays as the current time if no "Dated :-" cell is found, and the names stay
                // empty if their rows are missing.
                DateTime invoiceDate = DateTime.Now;
                List<DataRow> dataRowsToRemove = new List<DataRow>();
                int totalPreRowCount = dataTableFromNavisionSalesFile.Rows.Count;
                // Every row scanned before the "Sl. No." header row is queued for removal,
                // header-value rows included; the header row itself is kept. If no such row
                // exists, all rows are removed.
                for (int i = 0; i < totalPreRowCount; i++)
                {
                    DataRow dataRow = dataTableFromNavisionSalesFile.Rows[i];
                    // The customer name is in column 1 of the row after "Ship To"; the i + 1 bound
                    // keeps a last-row "Ship To" from indexing past the table.
                    if ("Ship To".Equals(dataRow[1].ToString().Trim()) && i + 1 < totalPreRowCount)
                    {
                        customerName = dataTableFromNavisionSalesFile.Rows[i + 1][1].ToString();
                    }
                    else if (dataRow[1].ToString().Trim().Contains("GSTIN No. :") && dataRow[1].ToString().Trim().Contains("Place of Supply :"))
                    {
                        var gstStrVal = dataRow[1].ToString();
                        // For "GSTIN No. : AB12 Place of Supply : Pune", the text between the two
                        // labels gives "AB12" and the text after the second label gives "Pune".
                        int gstStartIndex = gstStrVal.IndexOf("GSTIN No. :") + "GSTIN No. :".Length;
                        customerGstIn = gstStrVal.Substring(gstStartIndex, gstStrVal.IndexOf("Place of Supply :") - gstStartIndex).Trim();
                        placeofSupply = gstStrVal.Substring(gstStrVal.IndexOf("Place of Supply :") + "Place of Supply :".Length).Trim();
                    }
                    else if (dataRow[7].ToString().Contains("Invoice No. :-"))
                    {
                        // Everything after the "Invoice No. :-" label in column 7 becomes the
                        // invoice number; the date is read from column 10 of the same row.
                        invoiceNumber = dataRow[7].ToString().Substring(dataRow[7].ToString().IndexOf("Invoice No. :-") + "Invoice No. :-".Length).Trim();
                        if (dataRow[10].ToString().Contains("Dated :-"))
                        {
                            // Convert.ToDateTime parses with the current culture and throws on
                            // text it cannot read, which ends the load.
                            invoiceDate = Convert.ToDateTime(dataRow[10].ToString().Substring(dataRow[10].ToString().IndexOf("Dated :-") + "Dated :-".Length).Trim());
                        }
                    }
                    else if ("Sl. No.".Equals(dataRow[1].ToString().Trim()))
                    {
                        break;
                    }
                    dataRowsToRemove.Add(dataRow);
                }

                // Rows are removed after the scan, because removing them inside the indexed loop
                // would shift later rows and break totalPreRowCount.
                foreach (var item in dataRowsToRemove)
                {
                    dataTableFromNavisionSalesFile.Rows.Remove(item);
                }

                if (dataTableFromNavisionSalesFile.Columns.Count > 1)
                {
                    // Dropping the first column makes the original column 1 (where "Sl. No." sits)
                    // column 0.
                    dataTableFromNavisionSalesFile.Columns.RemoveAt(0);
                }

                List<SalesWithInventoryEntity> salesWithInventoryEntities = GetSalesWithInventoryEntities(customerName, customerGstIn,
                    placeofSupply, invoiceNumber, invoiceDate, dataTableFromNavisionSalesFile);

                // The new form is shown modeless and then this form closes; any exception before
                // this point leaves this form open.
                ShowInventoryForm(salesWithInventoryEntities);
                Close();
            }
            catch (Exception ex)
            {
                var message = string.Format("Exception while handling load click event. Exception: {0}",
                    ExceptionUtility.GetExceptionDetail(ex));
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// Subclasses can override this to open a different form; the base version turns on
        /// ApplyInventoryCalculationsRunTime before showing it.
        /// </summary>
        protected virtual void ShowInventoryForm(List<SalesWithInventoryEntity> salesWithInventoryEntities)
        {
            var salesWithInventoryForm = new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, salesWithInventoryEntities)
            {
                ApplyInventoryCalculationsRunTime = true
            };
            salesWithInventoryForm.Show();
        }

        private List<SalesWithInventoryEntity> GetSalesWithInventoryEntities(string customerName, string customerGstIn,
            string placeofSupply, string invoiceNumber, DateTime invoiceDate, DataTable navisionSalesDataTable)
        {
            try
            {
                // With zero rows, columns keep their default names and the loop below returns an
                // empty list.
                if (navisionSalesDataTable.Rows.Count > 0)
                {
                    var firstRow = navisionSalesDataTable.Rows[0];
                    foreach (DataColumn column in navisionSalesDataTable.Columns)
                    {
                        // Cells of the "Sl. No." header row become column names so the named
                        // lookups below work; blank cells keep their old name. Two equal header
                        // texts make DataColumn renaming throw.
                        if (!string.IsNullOrWhiteSpace(firstRow[column].ToString().Trim()))
                        {
                            column.ColumnName = firstRow[column].ToString().Trim();
                        }
                    }
                    //remove two extra first row.
                    navisionSalesDataTable.Rows.RemoveAt(0);
                    navisionSalesDataTable.Rows.RemoveAt(0);
                }

                var list = new List<SalesWithInventoryEntity>();
                foreach (DataRow dataRow in navisionSalesDataTable.Rows)
                {
                    // The first row with a blank serial number ends the item block, so totals or
                    // footer rows after it are skipped. A table without a "Sl. No." column throws
                    // here.
                    if (string.IsNullOrWhiteSpace(dataRow["Sl. No."].ToString()))
                    {
                        break;
                    }
                    var salesWithInventoryEntity = new SalesWithInventoryEntity();
                    salesWithInventoryEntity.CustomerName = customerName;
                    salesWithInventoryEntity.CustomerGstIn = customerGstIn;
                    salesWithInventoryEntity.PlaceOfSupply = placeofSupply;

                    salesWithInventoryEntity.InventoryName = dataRow["Description of Goods"].ToString();
                    salesWithInventoryEntity.HsnCode = dataRow["Hsn/sac"].ToString();
                    // Convert.ToDecimal uses the current culture; a blank or non-numeric Qty or
                    // Rate throws FormatException and aborts the whole load.
                    salesWithInventoryEntity.InventoryQty = Convert.ToDecimal(dataRow["Qty"].ToString());
                    salesWithInventoryEntity.InventoryRate = Convert.ToDecimal(dataRow["Rate"].ToString());
                    salesWithInventoryEntity.UnitOfMeasurement = dataRow["UOM"].ToString();
                    salesWithInventoryEntity.InvoiceNumber = invoiceNumber;

                    salesWithInventoryEntity.InvoiceDate = invoiceDate;
                    // Each line of one invoice gets the same invoice number and date, reused as
                    // order id and order date.
                    salesWithInventoryEntity.OrderDate = invoiceDate;
                    salesWithInventoryEntity.OrderId = invoiceNumber;
                    list.Add(salesWithInventoryEntity);
                }
                return list;
            }
            catch (Exception exception)
            {
                // Logged here and rethrown; the Load handler logs it again and shows it.
                _logger.Error(string.Format("Exception while getting sales with Inventory Entities. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        private DataTable GetDataTableFromNavisionSalesFile()
        {
            try
            {
                var fileExtension = Path.GetExtension(txtNavisionSalesFile.Text);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable excelBankData = null;
                // Extensions are matched case-insensitively; any other extension matches no case
                // and null is returned.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Excel files are read through ExcelDataHelper and only the first table of
                        // the returned set is used.
                        excelBankData = new ExcelDataHelper().ReadExcelDataV1(txtNavisionSalesFile.Text, true).Tables[0];
                        break;

                    case ".CSV":
                        excelBankData = new CsvDataHelper().ReadExcelData(txtNavisionSalesFile.Text);
                        break;
                }

                return excelBankData;
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while getting datatable for BankTemplate file. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        private void btnSelectNavisionSalesFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openNavisionSalesFileDialog = new OpenFileDialog();
                openNavisionSalesFileDialog.Title = "Browse Navision " + FileKind + " File";
                openNavisionSalesFileDialog.CheckFileExists = true;
                openNavisionSalesFileDialog.CheckPathExists = true;
                openNavisionSalesFileDialog.DefaultExt = "csv";
                // The "*.xls*" pattern covers both .xls and .xlsx.
                openNavisionSalesFileDialog.Filter = @"csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*";
                // FilterIndex is 1-based, so the Excel filter is preselected even though
                // DefaultExt is csv.
                openNavisionSalesFileDialog.FilterIndex = 2;
                openNavisionSalesFileDialog.RestoreDirectory = true;
                openNavisionSalesFileDialog.ReadOnlyChecked = true;
                openNavisionSalesFileDialog.ShowReadOnly = true;

                if (openNavisionSalesFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is stored; the file is not read until Load is clicked.
                    txtNavisionSalesFile.Text = openNavisionSalesFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                var message = string.Format("Exception while selecting navision sales file. Exception: {0}",
                    ExceptionUtility.GetExceptionDetail(ex));
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }
        #endregion
    }
}
