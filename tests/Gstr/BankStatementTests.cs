/*
 * Checks three bank statement strategies end to end by writing a statement file to the temp folder
 * and asserting the entries that GetBankStatementEntities returns. The three formats are a CSV
 * export, a worksheet and a PDF drawn on the spot. Each strategy gets a
 * BankStatementImportSettings carrying a flag and a cutoff date. The first test shows rows before
 * the cutoff being dropped; the other two pass DateTime.MinValue so every row counts. The PDF test
 * draws its own ruled tables, so the repeated headers, brought-forward rows and footers it must
 * cope with are set by the test.
 */
using System;
using System.IO;
using System.Linq;
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy;
using JaldeTix.Tally.Bank.Stratergy.Pdf;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Tests.Gstr
{
    public class BankStatementTests
    {
        [Fact]
        public void HdfcStatementBecomesEntriesFromTheLastImportOn()
        {
            // A fresh GUID name keeps repeated or parallel runs from reading each other's file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // The export ends each line with an empty column, whose header cell is blank.
            File.WriteAllLines(path, new[]
            {
                "HDFC BANK Ltd,,,,,,,",
                "Date,Narration,Chq./Ref.No.,Value Dt,Withdrawal Amt.,Deposit Amt.,Closing Balance,",
                "********,********,********,********,********,********,********,",
                "13/04/24,ALREADY IMPORTED,,13/04/24,,100.00,5100.00,",
                "15/04/24,NEFT-MEHTA ELECTRONICS,N123,15/04/24,,1180.00,6280.00,",
                "17/04/24,ATM WDL,,17/04/24,500.00,,5780.00,",
                ",,,,,,,",
                "STATEMENT SUMMARY,,,,,,,",
            });
            // The cutoff is the 14th, so the row of the 13th is left out while the rows of the
            // 15th and 17th come in. The star row, the blank row and the summary row are expected
            // to give no entries at all.
            var entries = new HdfcBankStratergy(new BankStatementImportSettings(false, new DateTime(2024, 4, 14))).GetBankStatementEntities(path);

            // The row dated before the last import is left out; the two after it come in.
            Assert.Equal(new[] { "NEFT-MEHTA ELECTRONICS", "ATM WDL" }, entries.Select(e => e.Narration));
            // The row's two-digit year 24 must come back as 2024.
            Assert.Equal(new DateTime(2024, 4, 15), entries[0].TransactionDate);
            // Chq./Ref.No. lands in InstrumentNumber, and the amount texts become decimals in
            // Deposit or Withdrawal, whichever column holds a value.
            Assert.Equal("N123", entries[0].InstrumentNumber);
            Assert.Equal(1180m, entries[0].Deposit);
            Assert.Equal(500m, entries[1].Withdrawal);
        }

        [Fact]
        public void PnbStatementIsReadAfterItsFourFillerColumns()
        {
            // The header and data rows both start with four empty cells and a title row sits above
            // them, so the table is expected to be found from the fifth column on.
            var path = Screen.Workbook(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx"), "Sheet1",
                new object[] { "Punjab National Bank" },
                new object[] { null, null, null, null, "Transaction Date", "Cheque Number", "Withdrawal", "Deposit", "Balance", "Narration" },
                new object[] { null, null, null, null, "15/04/2024", "N123", null, "1180.00", "6280.00", "NEFT-MEHTA ELECTRONICS" });
            // DateTime.MinValue as the cutoff lets the single row through whatever its date.
            var entries = new PunjabNationalBankSavingsStratergy(new BankStatementImportSettings(true, DateTime.MinValue)).GetBankStatementEntities(path);

            // Unlike the CSV case, the cheque number is expected joined to the narration after " -
            // ".
            Assert.Equal(new[] { "NEFT-MEHTA ELECTRONICS - N123" }, entries.Select(e => e.Narration));
            Assert.Equal(1180m, entries[0].Deposit);
        }

        [Fact]
        public void IdbiPdfStatementWithoutAmountColumnsTakesThemFromTheBalance()
        {
            // Three pages of ruled blocks. Page 1 prints the table twice under its header, each
            // block opening with the balance brought to it; page 2 has two blocks and a footer.
            string[] header = { "Date", "Particulars", "Chq. no", "Balance" };
            // Indexed as pages[page][block][row][cell]. The second block on page 1 opens with a
            // B/F row equal to the balance above it, and neither it nor the opening and closing
            // rows may become entries.
            var pages = new[]
            {
                new[]
                {
                    new[] { header, new[] { "", "Opening Balance", "", "5000.00 Cr" }, new[] { "15/04/2024", "NEFT MEHTA", "N1", "6180.00 Cr" }, new[] { "16/04/2024", "TO SHARMA", "C2", "5680.00 Cr" } },
                    new[] { header, new[] { "", "B/F", "", "5680.00 Cr" }, new[] { "17/04/2024", "RTGS PATEL", "R3", "200.00 Dr" } },
                },
                new[]
                {
                    new[] { new[] { "18/04/2024", "CASH DEPOSIT", "D4", "300.00 Cr" }, new[] { "19/04/2024", "ATM WDL", "A5", "100.00 Cr" } },
                    new[] { new[] { "20/04/2024", "NEFT RAO", "N6", "400.00 Cr" } },
                },
                new[] { new[] { new[] { "21/04/2024", "CHARGES", "S7", "350.00 Cr" }, new[] { "", "Closing Balance", "", "350.00 Cr" } } },
            };
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            // Four columns need five rule positions; text of column c starts at x[c] + 3.
            double[] x = { 30, 120, 300, 420, 560 };
            for (int p = 0; p < pages.Length; p++)
            {
                // Landscape page size in points, with tables drawn downward from y = 520.
                var page = builder.AddPage(842, 595);
                double top = 520;
                foreach (var rows in pages[p])
                {
                    // A block of n rows needs n + 1 horizontal rules 20 points apart; a 4-row
                    // block at 520 gets rules at 520, 500, 480, 460 and 440.
                    for (int r = 0; r <= rows.Length; r++) page.DrawLine(new PdfPoint(x[0], top - r * 20), new PdfPoint(x[4], top - r * 20));
                    foreach (var left in x) page.DrawLine(new PdfPoint(left, top), new PdfPoint(left, top - rows.Length * 20));
                    // Text sits 6 points above its row's bottom rule, and empty cells get no text,
                    // so the balance rows show only a label and an amount.
                    for (int r = 0; r < rows.Length; r++)
                        for (int c = 0; c < 4; c++)
                            if (rows[r][c] != "") page.AddText(rows[r][c], 8, new PdfPoint(x[c] + 3, top - (r + 1) * 20 + 6), font);
                    // The next block starts 60 points below this one's bottom rule.
                    top -= rows.Length * 20 + 60;
                }
                // The footer at y = 40 lies outside every block and must not turn into a row.
                if (p > 0) page.AddText("Page " + (p + 1), 8, new PdfPoint(30, 40), font);
            }
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllBytes(path, builder.Build());
            var entries = new IdbiBankCurrentPdfStratergy(new BankStatementImportSettings(true, DateTime.MinValue)).GetBankStatementEntities(path);

            // Each entry once, its amount from the opening balance or the entry before, also where
            // the balance goes from Cr to Dr and back; the cheque number joins the narration.
            Assert.Equal(Enumerable.Range(15, 7).Select(d => new DateTime(2024, 4, d)), entries.Select(e => e.TransactionDate));
            // Amounts come from successive balances with Dr counted negative: 5000 to 6180 is a
            // deposit of 1180, 5680 Cr to 200 Dr is 5680 + 200 = 5880 withdrawn, 200 Dr to 300 Cr
            // is a deposit of 500, and 400 to 350 is a withdrawal of 50.
            Assert.Equal(new decimal?[] { null, 500m, 5880m, null, 200m, null, 50m }, entries.Select(e => e.Withdrawal));
            Assert.Equal(new decimal?[] { 1180m, null, null, 500m, null, 300m, null }, entries.Select(e => e.Deposit));
            Assert.EndsWith("- N1", entries[0].Narration.Trim());
        }
    }
}
