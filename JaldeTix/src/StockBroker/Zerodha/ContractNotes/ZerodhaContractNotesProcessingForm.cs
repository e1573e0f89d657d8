/*
 * Turns Zerodha contract note workbooks into journal-with-inventory vouchers, one for each sheet
 * that names a contract note. The base form supplies the file choice and two ledger combo boxes;
 * these are saved and restored per company through the field-mapping calls here. GetVoucherForm
 * reads the workbook and hands the journals to the voucher grid form. Each sheet is scanned top to
 * bottom. A header row sets the column positions that later trade rows are read by. Charge rows
 * and the net amount row are matched by their first non-blank cell, and their amount is the last
 * value on the row.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.StockMarket.Zerodha;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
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
    public class ZerodhaContractNotesProcessingForm : LedgerFileProcessingForm
    {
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

        /// <summary>
        /// Two combo boxes: index 0, named LedgerName, is the securities ledger for trade lines;
        /// index 1, named with the Zerodha constant, takes the net amount. The code below depends
        /// on this order.
        /// </summary>
        public ZerodhaContractNotesProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Zerodha Contract Notes To Tally", "Contract Notes File", StringConstant.MissingZerodhaContractNotesFileErrorMessage,
                  new[] { "LedgerName", StringConstant.Zerodha }, new[] { "Securities Ledger", "Zerodha Ledger" })
        {
        }

        /// <summary>
        /// Keys are combo box names and values are the saved ledger texts; a null result from the
        /// helper gives null, not an empty map.
        /// </summary>
        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetZerodhaContractNotesFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaContractNotesColumnName);

        protected override void SaveLedgers()
        {
            // The old rows are deleted before the new ones are added, so the company ends up with
            // exactly one mapping per combo box.
            UiHelper.DeleteZerodhaContractNotesFieldMappings(CompanyId);
            UiHelper.AddZerodhaContractNotesFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaContractNotesFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }

        protected override Form GetVoucherForm(string fileName) =>
            new JournalWithInventoryByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalWithInventoryEntities(new ExcelDataHelper().ReadExcelData(fileName, false)));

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
                // Reset for each sheet, so a sheet's trade rows are read only after that sheet's
                // own header row.
                Dictionary<string, int> columns = null;
                foreach (DataRow row in table.Rows)
                {
                    // Blank cells are dropped, so cells[0] is the first filled cell wherever it
                    // sits, and cells[1] is the next filled one.
                    List<object> cells = row.ItemArray.Where(c => !string.IsNullOrWhiteSpace(c?.ToString())).ToList();
                    if (!cells.Any())
                        continue;
                    string label = cells[0].ToString().Trim().ToUpper();
                    if (label.StartsWith(StringConstant.ContractSpaceNoteSpaceNoColonSpaceCapsOn.Trim()))
                    {
                        string number = cells[0].ToString().Trim().Substring(StringConstant.ContractSpaceNoteSpaceNoColonSpaceCapsOn.Trim().Length).Trim();
                        // The number may follow the label in the same cell or sit in the next
                        // filled cell; both give the same voucher number.
                        journal.VoucherNumber = number.Length > 0 ? number : cells.Skip(1).FirstOrDefault()?.ToString().Trim();
                        journal.Narration = StringConstant.Zerodha + " contract note " + journal.VoucherNumber;
                    }
                    else if (label.Equals(StringConstant.TradeSpaceDateColon.ToUpper()) && cells.Count > 1)
                    {
                        // Excel may give a DateTime already; text is converted, and text that is
                        // not a date throws.
                        journal.TransactionDate = cells[1] is DateTime date ? date : Convert.ToDateTime(cells[1]);
                    }
                    else if (cells.Any(c => StringConstant.BuyOrSell.Equals(c.ToString().Trim())))
                    {
                        // Maps each non-blank header text to its column ordinal; when a header
                        // text repeats, its first column wins.
                        columns = table.Columns.Cast<DataColumn>().Where(c => !string.IsNullOrWhiteSpace(row[c].ToString())).GroupBy(c => row[c].ToString().Trim()).ToDictionary(g => g.Key, g => g.First().Ordinal);
                    }
                    else if (columns != null && (StringConstant.B.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim()) || StringConstant.S.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim())))
                    {
                        string security = row[columns[StringConstant.SecuritySlashContractSpaceDescription]].ToString().Trim();
                        // The security name is cut at the earliest postfix found past position 0.
                        // For example, postfixes at 10 and 15 give a cut of 10, a postfix at 0 is
                        // ignored, and no match keeps the whole name.
                        int cut = new[] { StringConstant.ZerodhaEquityPostfix, StringConstant.ZerodhaBPostfix, StringConstant.ZerodhaAPostfix }.Select(p => security.IndexOf(p)).Where(i => i > 0).DefaultIfEmpty(security.Length).Min();
                        // Sign is removed here; direction comes only from B or S, with a buy
                        // debiting and a sale crediting the securities ledger.
                        decimal amount = Math.Abs(ToDecimal(row[columns[StringConstant.NetSpaceTotalBeforeSpaceLeviesSpaceRs]]));
                        string postingType = StringConstant.B.Equals(row[columns[StringConstant.BuyOrSell]].ToString().Trim()) ? StringConstant.Debit : StringConstant.Credit;
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(comboBoxes[0].Text, postingType, amount, string.Empty, security.Substring(0, cut).Trim(), StringConstant.Nos,
                            Math.Abs(ToDecimal(row[columns[StringConstant.Quantity]])), Math.Abs(ToDecimal(row[columns[StringConstant.NetSpaceRateSpaceperSpaceUnitRs]])), amount, StringConstant.DematSpaceDashSpaceZerodha));
                    }
                    else if (ChargeLedgers.TryGetValue(label, out string chargeLedger) && LastNumber(cells) != 0)
                    {
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(chargeLedger, StringConstant.Debit, Math.Abs(LastNumber(cells))));
                    }
                    else if (label.Equals(StringConstant.NetSpaceamountSpaceReceivableSpacebySpaceClientSpaceSlashSpacePayableSpacebySpaceClientCapsOn) && LastNumber(cells) != 0)
                    {
                        decimal net = LastNumber(cells);
                        // A negative net, such as -1500, credits the Zerodha ledger with 1500; a
                        // positive net debits it.
                        journal.JournalWithInventoryLedgerEntities.Add(new JournalWithInventoryLedgerEntity(comboBoxes[1].Text, net < 0 ? StringConstant.Credit : StringConstant.Debit, Math.Abs(net)));
                    }
                }
                // Sheets without a contract note number, or with no lines, produce no voucher.
                if (!string.IsNullOrWhiteSpace(journal.VoucherNumber) && journal.JournalWithInventoryLedgerEntities.Any())
                    journalEntities.Add(journal);
            }
            return journalEntities;
        }

        private static decimal LastNumber(List<object> cells)
        {
            // The first cell is the label, so it is skipped; a row with only a label gives the
            // default 0.
            return cells.Skip(1).Select(ToDecimal).LastOrDefault();
        }
    }
}
