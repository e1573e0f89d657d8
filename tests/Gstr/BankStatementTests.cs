using System;
using System.IO;
using System.Linq;
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy;
using Xunit;

namespace Tests.Gstr
{
    public class BankStatementTests
    {
        [Fact]
        public void HdfcStatementBecomesEntriesFromTheLastImportOn()
        {
            // A GUID name keeps runs apart.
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
            // Rows dated before the last import date of 14 April are dropped. The asterisk row,
            // the blank row and the summary give no entries.
            var entries = new HdfcBankStratergy(new BankStatementImportSettings(false, new DateTime(2024, 4, 14))).GetBankStatementEntities(path);

            // The row dated before the last import is left out; the two after it come in.
            Assert.Equal(new[] { "NEFT-MEHTA ELECTRONICS", "ATM WDL" }, entries.Select(e => e.Narration));
            // Two-digit years read as 2024.
            Assert.Equal(new DateTime(2024, 4, 15), entries[0].TransactionDate);
            Assert.Equal("N123", entries[0].InstrumentNumber);
            Assert.Equal(1180m, entries[0].Deposit);
            Assert.Equal(500m, entries[1].Withdrawal);
        }

        [Fact]
        public void PnbStatementIsReadAfterItsFourFillerColumns()
        {
            // The table starts in column E, after four empty columns.
            var path = Screen.Workbook(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx"), "Sheet1",
                new object[] { "Punjab National Bank" },
                new object[] { null, null, null, null, "Transaction Date", "Cheque Number", "Withdrawal", "Deposit", "Balance", "Narration" },
                new object[] { null, null, null, null, "15/04/2024", "N123", null, "1180.00", "6280.00", "NEFT-MEHTA ELECTRONICS" });
            // DateTime.MinValue as the last import date drops no row by date.
            var entries = new PunjabNationalBankSavingsStratergy(new BankStatementImportSettings(true, DateTime.MinValue)).GetBankStatementEntities(path);

            // The cheque number is appended to the narration after " - ".
            Assert.Equal(new[] { "NEFT-MEHTA ELECTRONICS - N123" }, entries.Select(e => e.Narration));
            Assert.Equal(1180m, entries[0].Deposit);
        }
    }
}
