/*
 * Turns a marketplace's TCS/TDS report into journals for the three ledgers chosen on the screen.
 * The base form collects the file and the ledger choices, then calls GetVoucherForm.
 * GetVoucherForm reads the file into a DataTable and builds the journals from the current texts of
 * the three combos. It hands them to JournalByRowForm. Saving and restoring the ledger choices is
 * left to derived classes.
 */
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce
{
    /// <summary>
    /// Reads a marketplace's TCS/TDS report and makes one journal per row: the TCS and TDS ledgers
    /// are debited with the row's amounts and the marketplace's party ledger credited with their
    /// sum. The chosen ledgers are kept per company.
    /// </summary>
    public abstract class TcsTdsProcessingQuestionnaireForm : LedgerFileProcessingForm
    {
        /// <summary>
        /// Kept only to write the narration of each journal; the base constructor gets the titles
        /// and combo names built from it.
        /// </summary>
        private readonly string marketplace;

        /// <summary>
        /// The order of the names array fixes the combo indexes read in GetJournalEntities: 0 is
        /// TCS, 1 is TDS and 2 is the marketplace party ledger. Each name is also the key its
        /// choice is stored under.
        /// </summary>
        protected TcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, string marketplace)
            : base(fileUtility, uiHelper, entityMetadata, marketplace + " TCS/TDS To Tally", marketplace + " TCS/TDS File", "Kindly select " + marketplace + " TCS/TDS file.",
                  new[] { "TCSLedger", "TDSLedger", marketplace + "Ledger" }, new[] { "TCS Ledger", "TDS Ledger", marketplace + " Ledger" })
        {
            this.marketplace = marketplace;
        }

        protected override string FileFilter => "excel files (*.xls,*.xlsx)|*.xls*|csv files (*.csv)|*.csv";

        protected override Form GetVoucherForm(string fileName)
        {
            // The extension is upper-cased, so ".csv" and ".CSV" both use the CSV reader. Every
            // other extension goes to the Excel reader, and only its first table is used.
            DataTable dataTable = System.IO.Path.GetExtension(fileName).ToUpper() == ".CSV" ? new CsvDataHelper().ReadExcelData(fileName) : new ExcelDataHelper().ReadExcelDataV1(fileName, true).Tables[0];
            return new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(dataTable));
        }

        /// <summary>
        /// One journal per row with a TCS or TDS amount; a row with neither is left out.
        /// </summary>
        private List<JournalEntity> GetJournalEntities(DataTable dataTable)
        {
            List<JournalEntity> journalEntities = new List<JournalEntity>();
            foreach (DataRow row in dataTable.Rows)
            {
                // A blank or unparseable cell fails TryParse and leaves the amount at 0. Parsing
                // uses the current culture.
                decimal.TryParse(row["TCS Amount"].ToString(), out decimal tcsAmount);
                decimal.TryParse(row["TDS Amount"].ToString(), out decimal tdsAmount);
                // For example, a row with TCS 0 and TDS 0 adds no journal, while TCS 0 and TDS 5
                // still does.
                if (tcsAmount == 0 && tdsAmount == 0)
                    continue;

                // Convert.ToDateTime throws on an invoice date it cannot convert. The exception
                // ends the whole build and reaches the Load button's error handler.
                JournalEntity journalEntity = new JournalEntity
                {
                    VoucherNumber = row["Invoice Number"].ToString(),
                    TransactionDate = Convert.ToDateTime(row["Invoice Date"]),
                    Narration = "TCS/TDS on " + marketplace + " invoice " + row["Invoice Number"],
                    JournalLedgerEntities = new List<JournalLedgerEntity>()
                };
                // A zero amount gets no ledger line, so a journal has two or three lines.
                if (tcsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(comboBoxes[0].Text, "Debit", tcsAmount));
                if (tdsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(comboBoxes[1].Text, "Debit", tdsAmount));
                // The credit balances the debits. For example, TCS 12.50 and TDS 5 gives debits of
                // 12.50 and 5 and a credit of 17.50 to the party ledger.
                journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(comboBoxes[2].Text, "Credit", tcsAmount + tdsAmount));
                journalEntities.Add(journalEntity);
            }
            return journalEntities;
        }
    }
}
