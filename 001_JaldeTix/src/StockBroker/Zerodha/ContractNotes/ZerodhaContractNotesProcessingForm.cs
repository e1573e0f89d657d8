using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.StockMarket.Zerodha;
using BusinessLayer;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.StockBroker.Zerodha.ContractNotes
{
    /// <summary>
    /// Reads Zerodha's contract notes (one sheet a note) and makes one journal with inventory per
    /// note: bought securities are debited and sold ones credited to the chosen ledger, in Nos, in
    /// the "Demat - Zerodha" godown; the charges are debited to their ledgers; the net amount goes
    /// to the Zerodha ledger, credited when payable by the client and debited when receivable.
    /// The chosen ledgers are kept per company.
    /// </summary>
    public class ZerodhaContractNotesProcessingForm : Form
    {
        #region Data Attribute

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        public Guid CompanyId { get; }

        /// <summary>The contract note's charge rows (upper case) and the ledgers they are debited to.</summary>
        private static readonly Dictionary<string, string> ChargeLedgers = new Dictionary<string, string>
        {
            { StringConstant.BrokerageStarCapsOn, StringConstant.Brokerage },
            { StringConstant.SecuritiesSpaceTransactionSpaceTaxCapsOn, StringConstant.SecuritiesSpaceTransactionSpaceTax },
            { StringConstant.ExchangeSpaceTransactionSpaceChargesCapsOn, StringConstant.ExchangeSpaceTransactionSpaceCharges },
            { StringConstant.ClearingSpaceChargesCapsOn, StringConstant.ClearingSpaceCharges },
            { StringConstant.IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.IntegratedSpaceGST },
            { StringConstant.IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.IntegratedSpaceGST },
            { StringConstant.CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.CentralSpaceGST },
            { StringConstant.CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.CentralSpaceGST },
            { StringConstant.StateSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.StateSpaceGST },
            { StringConstant.StateSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn, StringConstant.StateSpaceGST },
            { StringConstant.SEBISpaceTurnoverSpaceFeesCapsOn, StringConstant.SEBISpaceTurnoverSpaceFees },
            { StringConstant.StampSpaceDutyCapsOn, StringConstant.StampSpaceDuty },
        };

        #endregion

        public ZerodhaContractNotesProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            InitializeComponent();
        }

        #region Object Event

        private void ZerodhaContractNotesProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).OrderBy(n => n).ToList();
                Dictionary<string, string> saved = UiHelper.GetZerodhaContractNotesFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaContractNotesColumnName) ?? new Dictionary<string, string>();
                foreach (var comboBox in new[] { cbLedgerName, cbZerodhaLedger })
                {
                    comboBox.DataSource = ledgerNames.ToList();
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the Zerodha contract notes Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectZerodhaContractNotesFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse Zerodha Contract Notes File", CheckFileExists = true, Filter = "excel files (*.xls,*.xlsx)|*.xls*" };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtZerodhaContractNotesFile.Text = openFileDialog.FileName;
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
                if (!UiHelper.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtZerodhaContractNotesFile.Text) || !System.IO.File.Exists(txtZerodhaContractNotesFile.Text))
                {
                    ShowErrorMessage(StringConstant.MissingZerodhaContractNotesFileErrorMessage, true);
                    return;
                }
                var comboBoxes = new[] { cbLedgerName, cbZerodhaLedger };
                if (comboBoxes.Any(c => string.IsNullOrWhiteSpace(c.Text)))
                {
                    ShowErrorMessage("Kindly select the securities and Zerodha ledgers.", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                UiHelper.DeleteZerodhaContractNotesFieldMappings(CompanyId);
                UiHelper.AddZerodhaContractNotesFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaContractNotesFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);

                var journalForm = new JournalWithInventoryByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalWithInventoryEntities(new ExcelDataHelper().ReadExcelData(txtZerodhaContractNotesFile.Text, false)));
                journalForm.Show();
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

        /// <summary>
        /// One journal per sheet that has a contract note number. A trade row is one whose
        /// Buy(B) / Sell(S) cell is B or S; a charge or net amount row is found by the text of its
        /// first cell, its amount being the row's last number.
        /// </summary>
        private List<JournalWithInventoryEntity> GetJournalWithInventoryEntities(DataSet dataSet)
        {
            var journalEntities = new List<JournalWithInventoryEntity>();
            foreach (DataTable table in dataSet.Tables)
            {
                var journal = new JournalWithInventoryEntity();
                Dictionary<string, int> columns = null;
                foreach (DataRow row in table.Rows)
                {
                    List<object> cells = row.ItemArray.Where(c => !string.IsNullOrWhiteSpace(c?.ToString())).ToList();
                    if (!cells.Any())
                        continue;
                    string label = cells[0].ToString().Trim().ToUpper();
                    if (label.StartsWith(StringConstant.ContractSpaceNoteSpaceNoColonSpaceCapsOn.Trim()))
                    {
                        string number = cells[0].ToString().Trim().Substring(StringConstant.ContractSpaceNoteSpaceNoColonSpaceCapsOn.Trim().Length).Trim();
                        journal.VoucherNumber = number.Length > 0 ? number : cells.Skip(1).FirstOrDefault()?.ToString().Trim();
                        journal.Narration = StringConstant.Zerodha + " contract note " + journal.VoucherNumber;
                    }
                    else if (label.Equals(StringConstant.TradeSpaceDateColon.ToUpper()) && cells.Count > 1)
                    {
                        journal.TransactionDate = cells[1] is DateTime date ? date : Convert.ToDateTime(cells[1]);
                    }
                    else if (cells.Any(c => StringConstant.BuyOrSell.Equals(c.ToString().Trim())))
                    {
                        columns = table.Columns.Cast<DataColumn>().Where(c => !string.IsNullOrWhiteSpace(row[c].ToString())).GroupBy(c => row[c].ToString().Trim()).ToDictionary(g => g.Key, g => g.First().Ordinal);
                    }
                    else if (columns != null && (StringConstant.B.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim()) || StringConstant.S.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim())))
                    {
                        string security = row[columns[StringConstant.SecuritySlashContractSpaceDescription]].ToString().Trim();
                        int cut = new[] { StringConstant.ZerodhaEquityPostfix, StringConstant.ZerodhaBPostfix, StringConstant.ZerodhaAPostfix }.Select(p => security.IndexOf(p)).Where(i => i > 0).DefaultIfEmpty(security.Length).Min();
                        decimal amount = Math.Abs(ToDecimal(row[columns[StringConstant.NetSpaceTotalBeforeSpaceLeviesSpaceRs]]));
                        string postingType = StringConstant.B.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim()) ? StringConstant.Debit : StringConstant.Credit;
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(cbLedgerName.Text, postingType, amount, string.Empty, security.Substring(0, cut).Trim(), StringConstant.Nos,
                            Math.Abs(ToDecimal(row[columns[StringConstant.Quantity]])), Math.Abs(ToDecimal(row[columns[StringConstant.NetSpaceRateSpaceperSpaceUnitRs]])), amount, StringConstant.DematSpaceDashSpaceZerodha));
                    }
                    else if (ChargeLedgers.TryGetValue(label, out string chargeLedger) && LastNumber(cells) != 0)
                    {
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(chargeLedger, StringConstant.Debit, Math.Abs(LastNumber(cells))));
                    }
                    else if (label.Equals(StringConstant.NetSpaceamountSpaceReceivableSpacebySpaceClientSpaceSlashSpacePayableSpacebySpaceClientCapsOn) && LastNumber(cells) != 0)
                    {
                        decimal net = LastNumber(cells);
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(cbZerodhaLedger.Text, net < 0 ? StringConstant.Credit : StringConstant.Debit, Math.Abs(net)));
                    }
                }
                if (!string.IsNullOrWhiteSpace(journal.VoucherNumber) && journal.JournalWithInventoryLedgerEntities.Any())
                    journalEntities.Add(journal);
            }
            return journalEntities;
        }

        /// <summary>A number cell as it is; a text cell may carry thousands separators or brackets for a minus.</summary>
        private static decimal ToDecimal(object value)
        {
            if (value is double number)
                return Convert.ToDecimal(number);
            decimal.TryParse(value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result);
            return result;
        }

        private static decimal LastNumber(List<object> cells)
        {
            return cells.Skip(1).Select(ToDecimal).LastOrDefault();
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtZerodhaContractNotesFile;
        private Syncfusion.WinForms.ListView.SfComboBox cbLedgerName, cbZerodhaLedger;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtZerodhaContractNotesFile = new TextBox { Name = "txtZerodhaContractNotesFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectZerodhaContractNotesFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectZerodhaContractNotesFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectZerodhaContractNotesFile.Click += new EventHandler(this.btnSelectZerodhaContractNotesFile_Click);
            this.Controls.Add(new Label { AutoSize = true, Text = "Zerodha Contract Notes To Tally", ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(new Label { AutoSize = true, Text = "Contract Notes File", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) });
            this.Controls.Add(this.txtZerodhaContractNotesFile);
            this.Controls.Add(btnSelectZerodhaContractNotesFile);
            this.cbLedgerName = new Syncfusion.WinForms.ListView.SfComboBox { Name = "LedgerName", Location = new System.Drawing.Point(200, 87), Size = new System.Drawing.Size(420, 28) };
            this.cbZerodhaLedger = new Syncfusion.WinForms.ListView.SfComboBox { Name = StringConstant.Zerodha, Location = new System.Drawing.Point(200, 125), Size = new System.Drawing.Size(420, 28) };
            this.Controls.Add(new Label { AutoSize = true, Text = "Securities Ledger", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90) });
            this.Controls.Add(new Label { AutoSize = true, Text = "Zerodha Ledger", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 128) });
            this.Controls.Add(this.cbLedgerName);
            this.Controls.Add(this.cbZerodhaLedger);
            var btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(534, 172), Size = new System.Drawing.Size(88, 32) };
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            var btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(630, 172), Size = new System.Drawing.Size(88, 32) };
            btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(btnLoad);
            this.Controls.Add(btnClose);
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(740, 222);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zerodha Contract Notes To Tally";
            this.Load += new EventHandler(this.ZerodhaContractNotesProcessingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
