/*
 * Turns a PDF bank statement into a list of BankStatementEntity records. GetBankStatementEntities
 * first calls GetDataTableForCanaraBankFile, which opens the PDF with PdfPig, walks its pages in
 * order and runs Tabula's Nurminen region detection and basic extraction on each. It then reads
 * the rows of the DataTable that method returns, using the column names TRANSDATE, Description,
 * REF/CHQ.NO, WITHDRAWS and DEPOSIT. The BankStatementImportSettings passed to the constructor
 * decide which dated rows are kept, and both methods log any exception and rethrow it to the
 * caller.
 */
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Tabula;
using Tabula.Detectors;
using Tabula.Extractors;
using UglyToad.PdfPig;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class CanaraBankSavingsPdfStratergy : IBankPdfStratergy
    {
        /// <summary>
        /// Read on every row to choose between importing all rows and importing only rows dated on
        /// or after FromDateTime.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        /// <summary>
        /// A log4net logger named after the declaring type, found by reflection on the current
        /// method, so messages are tagged with this class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CanaraBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Builds one entity per kept row and visits rows in table order, so the result keeps the
        /// order of the statement.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = GetDataTableForCanaraBankFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                // A 1-based count of every row seen, skipped rows included, used only in the
                // progress log.
                int counter = 0;
                foreach (DataRow drBankStatement in dt.Rows)
                {
                    _logger.Info($"Processing row no: {++counter}");
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank or unparseable date skips just that row with continue, so later rows
                    // are still read. The blank case is checked first only so that it is logged
                    // differently.
                    if (string.IsNullOrWhiteSpace(drBankStatement["TRANSDATE"].ToString()))
                    {
                        _logger.Info("Blank row found while processing the canara bank file.");
                        continue;
                    }
                   
                    if(!DateTime.TryParse(drBankStatement["TRANSDATE"].ToString(),out DateTime dateTime))
                    {
                        _logger.Info($"Not a valid TransDate. Continue..");
                        continue;
                    }

                    // The same text is parsed again, and TryParse above has already shown it to be
                    // a date under the current culture, so this conversion succeeds.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(drBankStatement["TRANSDATE"].ToString());

                    // A row is kept when UploadAllData is set or its date is not before
                    // FromDateTime. For example, with FromDateTime at 1 April, a 31 March row is
                    // dropped and a row at exactly 1 April is kept, because equal values pass.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string description = drBankStatement["Description"].ToString();
                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }
                        string instrumentNumber = drBankStatement["REF/CHQ.NO"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }
                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // Narration joins the description and the reference with " - ", so "NEFT
                        // CR" and "1234" give "NEFT CR - 1234". A reference on its own gives
                        // "1234", and when both are blank Narration is not assigned here.
                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }
                        if (!string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += instrumentNumber;
                        }

                        // A blank amount cell leaves Withdrawal unassigned. A non-blank cell that
                        // fails to parse is set to zero, the value TryParse leaves in its out
                        // variable, and a warning records the raw text.
                        if (!string.IsNullOrWhiteSpace(drBankStatement["WITHDRAWS"].ToString()))
                        {
                            if (!decimal.TryParse(drBankStatement["WITHDRAWS"].ToString(), out decimal withdrawal))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["WITHDRAWS"]}");
                            }
                            bankStatementEntity.Withdrawal = withdrawal;
                        }
                        // DEPOSIT follows the same rule as the withdrawal column.
                        if (!string.IsNullOrWhiteSpace(drBankStatement["DEPOSIT"].ToString()))
                        {
                            if (!decimal.TryParse(drBankStatement["DEPOSIT"].ToString(), out decimal deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["DEPOSIT"]}");
                            }
                            bankStatementEntity.Deposit = deposit;
                        }
                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }
                return bankStatementEntities;
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception after logging, so the original stack trace is
                // kept.
                _logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Opens the PDF with ClipPaths enabled and loops over pages 1 to NumberOfPages, because
        /// PdfPig numbers pages from 1. Each page is extracted into a Tabula PageArea, table
        /// regions are found on it with SimpleNurminenDetectionAlgorithm, and
        /// BasicExtractionAlgorithm runs over each region's bounding box.
        /// </summary>
        private DataTable GetDataTableForCanaraBankFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = new DataTable();

                string path = bankStatementFilePath;
                // The using block disposes the document whether extraction finishes or throws.
                using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions() { ClipPaths = true }))
                {

                    int noOfPages = document.NumberOfPages;
                    for (int i = 1; i <= noOfPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        var regions = new SimpleNurminenDetectionAlgorithm().Detect(page);
                        IExtractionAlgorithm bea = new BasicExtractionAlgorithm();
                        foreach (TableRectangle region in regions)
                        {
                            foreach (Table table in bea.Extract(page.GetArea(region.BoundingBox)))
                            {
                            }
                        }
                    }
                }

                return dt;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting datatable for sbi pdf file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
