/*
 * Turns the rows of a loaded marketplace sheet into voucher lines, using a column-to-field mapping
 * that the user picks on this form. When the form opens, each field's token combo lists the
 * sheet's columns and preselects the saved mapping, or the default mapping if nothing is saved.
 * Pressing Load saves the picked mapping and copies it into FieldMappingMap, which GetValue reads.
 * GetLines then matches each row to a questionnaire settings row and GST ledgers and builds its
 * tax lines. A derived form passes those lines to the static To* helpers, which group them or copy
 * them one to one into vouchers.
 */
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce
{
    /// <summary>
    /// Maps a marketplace sheet's columns to invoice and item fields for one company. Each sheet
    /// row becomes one line: its voucher type, ledger and party come from the questionnaire's
    /// settings row for the row's state and GST rate, its tax lines from the GST ledger settings.
    /// The screens of each marketplace turn the lines into their vouchers and open the upload screen.
    /// </summary>
    public abstract class ECommerceFieldMappingForm : Form
    {
        #region Data Attribute

        /// <summary>One line of the sheet, in the questionnaire's terms.</summary>
        public class Line
        {
            /// <summary>
            /// All values arrive as sheet text; GetValue joins multi-column mappings with spaces
            /// and returns an empty string, never null, for unmapped fields.
            /// </summary>
            public string VoucherType, Ledger, Party, Number, NoteNumber, OrderId, PartyGstIn, PlaceOfSupply, Narration, InventoryName, HsnCode, Unit;
            public DateTime Date, OrderDate, NoteDate;
            public decimal Qty, Rate, Amount;
            /// <summary>
            /// Starts empty; GetLines adds two entries (CGST and SGST) for a local row, one (IGST)
            /// for an interstate row, and none at a zero rate.
            /// </summary>
            public List<TaxEntity> TaxEntities = new List<TaxEntity>();
        }

        /// <summary>A settings row of the questionnaire: state, tax rate and what it posts to.</summary>
        protected class Setting
        {
            /// <summary>
            /// StateName is matched against exactly "Within State" or "Outside State". TaxRate is
            /// matched against the string that the rate map gives for the row's decimal rate.
            /// </summary>
            public string StateName, TaxRate, VoucherType, Ledger, Party;
            /// <summary>
            /// IsCommonParty takes Party from this row instead of the sheet's party-name column.
            /// IsCommonGstLedger lets the first GST ledger row serve whatever the rate.
            /// </summary>
            public bool IsCommonParty, IsCommonGstLedger;
        }

        protected IEntityMetadata EntityMetadata;
        protected IFileUtility FileUtility;
        protected IUIHelper UiHelper;
        public Guid CompanyId { get; }
        protected DataTable SheetTable { get; }
        /// <summary>
        /// Read by GetLines; a row whose state and rate match no entry here stops the whole load
        /// with an exception.
        /// </summary>
        protected List<Setting> Settings = new List<Setting>();
        /// <summary>
        /// One row of ledger names per tax-rate string; GetLines looks it up by the same rate
        /// string as Settings.
        /// </summary>
        protected List<(string TaxRate, string CGST, string SGST, string IGST)> GstLedgerSettings = new List<(string, string, string, string)>();
        private readonly string[] Fields;
        /// <summary>
        /// Keyed by field name as passed to the constructor; filled once in InitializeComponent, so
        /// its keys are exactly Fields.
        /// </summary>
        private readonly Dictionary<string, Syncfusion.WinForms.ListView.SfComboBox> FieldCombos = new Dictionary<string, Syncfusion.WinForms.ListView.SfComboBox>();
        /// <summary>
        /// Stays empty until Load is clicked, so GetValue returns an empty string for every field
        /// before then.
        /// </summary>
        private Dictionary<string, string> FieldMappingMap = new Dictionary<string, string>();
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor

        /// <summary>
        /// Fields must be set before InitializeComponent, which builds one combo per field.
        /// entityMetadata must carry a Company, whose Guid becomes CompanyId.
        /// </summary>
        protected ECommerceFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, DataTable sheetTable, string title, params string[] fields)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            SheetTable = sheetTable;
            Fields = fields;
            InitializeComponent(title);
        }

        #endregion

        #region Marketplace parts

        /// <summary>"Customer" for sales sheets, "Supplier" for purchase sheets: the party fields are named after it.</summary>
        protected virtual string PartyField => "Customer";

        /// <summary>"Credit_Note" or "Debit_Note" for return sheets, whose note number and date fields are named after it.</summary>
        protected virtual string NoteField => "Credit_Note";

        /// <summary>The company's saved mapping, field to comma-joined column names.</summary>
        protected abstract List<(string Field, string Columns)> GetFieldMappings();

        /// <summary>
        /// Used only when GetFieldMappings returns null or an empty list; a partly saved mapping is
        /// not filled from the defaults.
        /// </summary>
        protected abstract List<(string Field, string Columns)> GetDefaultFieldMappings();

        /// <summary>
        /// Receives only the fields with at least one column picked, each as a comma-joined list of
        /// column names.
        /// </summary>
        protected abstract void SaveFieldMappings(List<(string Field, string Columns)> fieldMappings);

        /// <summary>Whether the row is within the state, and its total GST rate.</summary>
        protected abstract (bool IsLocal, decimal GstRate) GetTaxDetail(DataRow row);

        /// <summary>Turns the lines into vouchers and returns the upload screen showing them.</summary>
        protected abstract Form CreateUploadForm(List<Line> lines);

        #endregion

        #region Object Event

        /// <summary>
        /// The column list is taken from the sheet itself, so a saved mapping that names columns
        /// this sheet lacks silently loses them.
        /// </summary>
        private void FieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> columns = SheetTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                foreach (var comboBox in FieldCombos.Values)
                {
                    // Each combo gets its own copy of the column list.
                    comboBox.DataSource = columns.ToList();
                    comboBox.EnableToken = true;
                    comboBox.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList;
                }

                var fieldMappings = GetFieldMappings();
                // Defaults apply only when nothing at all is saved for the company.
                if (fieldMappings == null || !fieldMappings.Any())
                {
                    fieldMappings = GetDefaultFieldMappings();
                }
                // Mappings for fields this form does not show, or with blank column text, are
                // ignored.
                foreach (var mapping in fieldMappings.Where(m => FieldCombos.ContainsKey(m.Field) && !string.IsNullOrWhiteSpace(m.Columns)))
                {
                    // Keeps only saved column names that exist in this sheet; for example,
                    // "Qty,Units" against a sheet with only "Qty" selects just "Qty".
                    foreach (string column in mapping.Columns.Split(',').Where(columns.Contains))
                    {
                        FieldCombos[mapping.Field].SelectedItems.Add(column);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the field mapping Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                // A failed load shows the generic message, because detail is off by default, and
                // closes the form.
                this.Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The mapping is neither saved nor applied when this company check fails.
                if (!UiHelper.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Multiple selected columns are stored as one comma-joined string.
                var fieldMappings = FieldCombos.Where(c => c.Value.SelectedItems.Any())
                    .Select(c => (Field: c.Key, Columns: string.Join(",", c.Value.SelectedItems.Select(v => v.ToString())))).ToList();
                // The mapping is saved before the lines are built, so it stays saved even if
                // GetLines then fails on missing settings.
                SaveFieldMappings(fieldMappings);
                FieldMappingMap = fieldMappings.ToDictionary(m => m.Field, m => m.Columns);

                // A failure here, such as a missing settings row, lands in the catch below with
                // full detail, and this form stays open for another try.
                Form uploadForm = CreateUploadForm(GetLines());
                uploadForm.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>The mapped columns' values of the row, joined; blank when the field is not mapped.</summary>
        protected string GetValue(DataRow row, string field)
        {
            // Columns are stored comma-joined. Names absent from the row's table are skipped and
            // blank cells are dropped, so a field mapped to "Line1,Line2" holding "Flat 4" and ""
            // gives "Flat 4".
            if (!FieldMappingMap.TryGetValue(field, out string columns))
                return string.Empty;
            return string.Join(" ", columns.Split(',').Where(c => row.Table.Columns.Contains(c)).Select(c => row[c].ToString().Trim()).Where(v => v.Length > 0));
        }

        private decimal GetDecimal(DataRow row, string field)
        {
            // Parse failures and blank values both yield 0, and parsing uses the current culture.
            decimal.TryParse(GetValue(row, field), out decimal value);
            return value;
        }

        /// <summary>
        /// One line per sheet row with an invoice number. A row whose state and rate have no
        /// settings row fails the whole load, naming them.
        /// </summary>
        protected List<Line> GetLines()
        {
            // Each row with an invoice number gives one Line; no grouping happens here.
            List<Line> lines = new List<Line>();
            Dictionary<decimal, string> taxRatesMap = new GstRateUtility().GetTaxRatesMap();
            foreach (DataRow row in SheetTable.Rows)
            {
                // Rows with a blank invoice number, such as totals or spacer rows, produce no
                // line.
                if (string.IsNullOrWhiteSpace(GetValue(row, "Invoice_Number")))
                    continue;

                var (isLocal, gstRate) = GetTaxDetail(row);
                string stateName = isLocal ? "Within State" : "Outside State";
                // A rate missing from the map fails the whole load with the unmatched decimal rate
                // in the message.
                if (!taxRatesMap.TryGetValue(gstRate, out string taxRate))
                    throw new Exception("No GST Rate Settings found for Rate: " + gstRate);
                // Only the first settings row whose state and rate both match is used.
                Setting setting = Settings.FirstOrDefault(s => stateName.Equals(s.StateName) && taxRate.Equals(s.TaxRate))
                    ?? throw new Exception("Settings are missing for State: " + stateName + " and TaxRate: " + taxRate);

                Line line = new Line
                {
                    VoucherType = setting.VoucherType,
                    Ledger = setting.Ledger,
                    Party = setting.IsCommonParty ? setting.Party : GetValue(row, PartyField + "_Name"),
                    Number = GetValue(row, "Invoice_Number"),
                    NoteNumber = GetValue(row, NoteField + "_Number"),
                    OrderId = GetValue(row, "Order_Id"),
                    PartyGstIn = GetValue(row, PartyField + "_GSTIN"),
                    PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                    Narration = GetValue(row, "Narration"),
                    InventoryName = GetValue(row, "Inventory_Name"),
                    HsnCode = GetValue(row, "Hsn_Code"),
                    Unit = GetValue(row, "Unit"),
                    Qty = GetDecimal(row, "Inventory_Qty"),
                    Amount = GetDecimal(row, "Inventory_Amount"),
                };
                // Dates are parsed with the current culture; a bad cell aborts the load.
                line.Date = Convert.ToDateTime(GetValue(row, "Invoice_Date"));
                // A blank order date falls back to the invoice date; a non-blank one that fails to
                // parse throws.
                string orderDate = GetValue(row, "Order_Date");
                line.OrderDate = string.IsNullOrWhiteSpace(orderDate) ? line.Date : Convert.ToDateTime(orderDate);
                // The note date follows the same rule, under the NoteField prefix.
                string noteDate = GetValue(row, NoteField + "_Date");
                line.NoteDate = string.IsNullOrWhiteSpace(noteDate) ? line.Date : Convert.ToDateTime(noteDate);
                // A mapped, non-blank rate is parsed as is. Otherwise the rate is amount over
                // quantity to two places, for example 1000 / 3 = 333.33, or 0 when the quantity is
                // 0.
                line.Rate = GetValue(row, "Inventory_Rate") != string.Empty ? GetDecimal(row, "Inventory_Rate") : (line.Qty != 0 ? Math.Round(line.Amount / line.Qty, 2) : 0);
                // Where no amount is mapped, as in Shopify's orders export, the amount is quantity x rate.
                if (!FieldMappingMap.ContainsKey("Inventory_Amount"))
                    line.Amount = Math.Round(line.Qty * line.Rate, 2);

                // At a zero rate no tax lines are added, so the line total is just its amount.
                if (gstRate > 0)
                {
                    // Ledgers whose rate string matches are taken, or, under IsCommonGstLedger,
                    // the first row of all.
                    var gstLedger = GstLedgerSettings.FirstOrDefault(g => taxRate.Equals(g.TaxRate) || setting.IsCommonGstLedger);
                    // For example, 1000 at 18% gives 180. A local row then gets CGST 9% of 90 and
                    // SGST 9% of 90; an interstate row gets IGST 18% of 180. The halves are not
                    // rounded again.
                    decimal gstAmount = Math.Round(line.Amount * gstRate / 100, 2);
                    if (isLocal)
                    {
                        line.TaxEntities.Add(new TaxEntity { TaxName = gstLedger.CGST, TaxRate = gstRate / 2, TaxAmount = gstAmount / 2 });
                        line.TaxEntities.Add(new TaxEntity { TaxName = gstLedger.SGST, TaxRate = gstRate / 2, TaxAmount = gstAmount / 2 });
                    }
                    else
                    {
                        line.TaxEntities.Add(new TaxEntity { TaxName = gstLedger.IGST, TaxRate = gstRate, TaxAmount = gstAmount });
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// The full message is shown only when showDetailException is true; otherwise a fixed
        /// support message appears and the detail only goes to the log.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Vouchers

        /// <summary>
        /// Amount plus all of the line's tax amounts; for example, 1000 + 90 + 90 = 1180.
        /// </summary>
        private static decimal Total(Line line) => line.Amount + line.TaxEntities.Sum(t => t.TaxAmount);

        /// <summary>One sale per invoice number: a ledger line per sales ledger and a tax line per tax ledger, amounts summed.</summary>
        protected static List<SalesEntity> ToSales(List<Line> lines)
        {
            // Lines sharing an invoice number become one sale whose header (type, date, party,
            // GSTIN, place, narration) comes from the first line of the group. Ledger amounts are
            // summed per ledger, for example 100 and 50 on one ledger give a single 150 line.
            return lines.GroupBy(l => l.Number).Select(g =>
            {
                Line first = g.First();
                SalesEntity sale = new SalesEntity { VoucherType = first.VoucherType, InvoiceDate = first.Date, InvoiceNumber = g.Key, CustomerName = first.Party, CustomerGstIn = first.PartyGstIn, PlaceOfSupply = first.PlaceOfSupply, Narration = first.Narration };
                sale.SalesLedgerEntities.AddRange(g.GroupBy(l => l.Ledger).Select(l => new SalesLedgerEntity(l.Key, l.Sum(x => x.Amount))));
                sale.TaxEntities.AddRange(SumTaxes(g));
                sale.TotalAmount = g.Sum(Total);
                return sale;
            }).ToList();
        }

        /// <summary>One credit note per note number, built like a sale.</summary>
        protected static List<BusinessEntity.CreditNotesEntity> ToCreditNotes(List<Line> lines)
        {
            // Grouped by note number instead, so lines from different invoices under one note
            // merge, and the invoice number and date come from the first line.
            return lines.GroupBy(l => l.NoteNumber).Select(g =>
            {
                Line first = g.First();
                var creditNote = new BusinessEntity.CreditNotesEntity { VoucherType = first.VoucherType, InvoiceDate = first.Date, InvoiceNumber = first.Number, CreditNoteDate = first.NoteDate, CreditNoteNumber = g.Key, CustomerName = first.Party, CustomerGstIn = first.PartyGstIn, PlaceOfSupply = first.PlaceOfSupply, Narration = first.Narration };
                creditNote.SalesLedgerEntities.AddRange(g.GroupBy(l => l.Ledger).Select(l => new SalesLedgerEntity(l.Key, l.Sum(x => x.Amount))));
                creditNote.TaxEntities.AddRange(SumTaxes(g));
                creditNote.TotalAmount = g.Sum(Total);
                return creditNote;
            }).ToList();
        }

        private static IEnumerable<TaxEntity> SumTaxes(IEnumerable<Line> lines)
        {
            // Tax lines are merged by ledger name, with amounts summed and the rate taken from the
            // first; for example, CGST 90 and 45 give one CGST line of 135.
            return lines.SelectMany(l => l.TaxEntities).GroupBy(t => t.TaxName).Select(t => new TaxEntity { TaxName = t.Key, TaxRate = t.First().TaxRate, TaxAmount = t.Sum(x => x.TaxAmount) });
        }

        /// <summary>
        /// One voucher per line with no grouping; TaxEntities is given the line's own list object,
        /// not a copy.
        /// </summary>
        protected static List<BusinessEntity.SalesWithInventoryEntity> ToSalesWithInventory(List<Line> lines)
        {
            return lines.Select(l => new BusinessEntity.SalesWithInventoryEntity { VoucherType = l.VoucherType, InvoiceDate = l.Date, OrderDate = l.OrderDate, OrderId = l.OrderId, InvoiceNumber = l.Number, CustomerName = l.Party, CustomerGstIn = l.PartyGstIn, PlaceOfSupply = l.PlaceOfSupply, Narration = l.Narration, SalesLedgerName = l.Ledger, InventoryName = l.InventoryName, HsnCode = l.HsnCode, InventoryQty = l.Qty, InventoryRate = l.Rate, UnitOfMeasurement = l.Unit, InventoryAmount = l.Amount, TotalAmount = Total(l), TaxEntities = l.TaxEntities }).ToList();
        }

        /// <summary>
        /// Same one-to-one copy as sales with inventory, adding the note number and note date.
        /// </summary>
        protected static List<BusinessEntity.CreditNotesWithInventoryEntity> ToCreditNotesWithInventory(List<Line> lines)
        {
            return lines.Select(l => new BusinessEntity.CreditNotesWithInventoryEntity { VoucherType = l.VoucherType, InvoiceDate = l.Date, CreditNoteDate = l.NoteDate, OrderDate = l.OrderDate, OrderId = l.OrderId, CreditNoteNumber = l.NoteNumber, InvoiceNumber = l.Number, CustomerName = l.Party, CustomerGstIn = l.PartyGstIn, PlaceOfSupply = l.PlaceOfSupply, Narration = l.Narration, SalesLedgerName = l.Ledger, InventoryName = l.InventoryName, HsnCode = l.HsnCode, InventoryQty = l.Qty, InventoryRate = l.Rate, UnitOfMeasurement = l.Unit, InventoryAmount = l.Amount, TotalAmount = Total(l), TaxEntities = l.TaxEntities }).ToList();
        }

        /// <summary>
        /// Purchase vouchers carry no order date or order id, so those line values go unused here.
        /// </summary>
        protected static List<BusinessEntity.PurchaseWithInventoryEntity> ToPurchaseWithInventory(List<Line> lines)
        {
            return lines.Select(l => new BusinessEntity.PurchaseWithInventoryEntity { VoucherType = l.VoucherType, InvoiceDate = l.Date, InvoiceNumber = l.Number, SupplierName = l.Party, SupplierGstIn = l.PartyGstIn, PlaceOfSupply = l.PlaceOfSupply, Narration = l.Narration, PurchaseLedgerName = l.Ledger, InventoryName = l.InventoryName, HsnCode = l.HsnCode, InventoryQty = l.Qty, InventoryRate = l.Rate, UnitOfMeasurement = l.Unit, InventoryAmount = l.Amount, TotalAmount = Total(l), TaxEntities = l.TaxEntities }).ToList();
        }

        /// <summary>
        /// Same one-to-one copy as the purchase form, adding the note number, note date and order
        /// fields.
        /// </summary>
        protected static List<BusinessEntity.DebitNotesWithInventoryEntity> ToDebitNotesWithInventory(List<Line> lines)
        {
            return lines.Select(l => new BusinessEntity.DebitNotesWithInventoryEntity { VoucherType = l.VoucherType, InvoiceDate = l.Date, DebitNoteDate = l.NoteDate, OrderDate = l.OrderDate, OrderId = l.OrderId, DebitNoteNumber = l.NoteNumber, InvoiceNumber = l.Number, SupplierName = l.Party, SupplierGstIn = l.PartyGstIn, PlaceOfSupply = l.PlaceOfSupply, Narration = l.Narration, PurchaseLedgerName = l.Ledger, InventoryName = l.InventoryName, HsnCode = l.HsnCode, InventoryQty = l.Qty, InventoryRate = l.Rate, UnitOfMeasurement = l.Unit, InventoryAmount = l.Amount, TotalAmount = Total(l), TaxEntities = l.TaxEntities }).ToList();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Both buttons sit at y = 49 + ceil(fields / 2) × 38 + 20 on the right, for example 183
        /// with five fields, and the client height is that plus 50.
        /// </summary>
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;

        /// <summary>One label and one token combo per field, two to a row, under the title.</summary>
        private void InitializeComponent(string title)
        {
            this.SuspendLayout();
            this.Controls.Add(new Label { AutoSize = true, Text = title, ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12), Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold) });
            for (int i = 0; i < Fields.Length; i++)
            {
                int x = 16 + (i % 2) * 600, y = 49 + (i / 2) * 38;
                this.Controls.Add(new Label { AutoSize = true, Text = Fields[i].Replace('_', ' '), ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(x, y) });
                var comboBox = new Syncfusion.WinForms.ListView.SfComboBox { Name = "cb" + Fields[i].Replace("_", ""), Location = new System.Drawing.Point(x + 180, y - 4), Size = new System.Drawing.Size(380, 28) };
                comboBox.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
                FieldCombos[Fields[i]] = comboBox;
                this.Controls.Add(comboBox);
            }
            int bottom = 49 + ((Fields.Length + 1) / 2) * 38 + 20;
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(1000, bottom), Size = new System.Drawing.Size(88, 32) };
            this.btnLoad.Style.BackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(1096, bottom), Size = new System.Drawing.Size(88, 32) };
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(1200, bottom + 50);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
            this.Load += new System.EventHandler(this.FieldMappingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
