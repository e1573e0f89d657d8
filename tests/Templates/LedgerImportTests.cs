/*
 * Checks the ledger master import screen from start to finish. A sheet of three ledger rows is
 * opened in the screen, and verification must fail with a single flag on the row whose name Tally
 * already holds. Upload must then report the other two rows as uploaded. Finally the new ledgers
 * are read back from Tally by name to check the fields that were stored.
 */
using System.Linq;
using JaldeTix;
using Xunit;

namespace Tests.Templates
{
    /// <summary>
    /// The ledger master screen, given the user's file made from its base sheet: verify flags a ledger Tally already
    /// holds; the others go through the request templates it reads from the program's resources to the Tally stand-in.
    /// </summary>
    [Collection("LocalDb")]
    public class LedgerImportTests : ScreenJob
    {
        [Fact]
        public void MasterDataImportFormCreatesTheLedgersAndFlagsAnExistingOne()
        {
            // Number makes the first and third names unique to this run. The second row keeps a
            // fixed name, and verification is expected to find that name already in Tally.
            var input = Sheet("MasterDataImportSheet.xlsx", "Name,Parent,Debit,State,Address1,Address2,PinCode,GST_Registration_Type,PartyGSTIN,IsGstApplicable,InventoryAffected,GstRate,HSNCode",
                new object[] { "Rao & Sons " + Number, "Sundry Debtors", 1500, "Karnataka", "9 Hill Road", "Mysuru", "570001", "Regular", "29AAACR1234A1Z5", null, null, null, null },
                new object[] { "Mehta Electronics", "Sundry Debtors", null, "Maharashtra", null, null, null, "Regular", null, null, null, null, null },
                new object[] { "Sales @ 5% " + Number, "Sales Accounts", null, null, null, null, null, null, null, "Applicable", "Yes", 5, "8528" });
            using (var form = Screen<MasterDataImportForm>("masterDataSpreadSheet", input))
            {
                var (passed, flags) = Verify(form, "masterDataSpreadSheet");
                Assert.False(passed);
                Assert.Equal(new[] { (4, "Name is already available in tally.") }, flags);
                // Two statuses are expected, one for each ledger with a new name.
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, "masterDataSpreadSheet", 4));
            }
            var ledgers = "SELECT `$Parent`, `$OpeningBalance`, `$LedStateName`, `$PartyGSTIN`, `$_Address1`, `$_Address2`, `$PINCode` FROM Ledger WHERE `$Name` = ?";
            // The opening balance comes back negated, so a Debit of 1500 reads as -1500m.
            Assert.Equal(new object[] { "Sundry Debtors", -1500m, "Karnataka", "29AAACR1234A1Z5", "9 Hill Road", "Mysuru", "570001" }, Migration.MigrationScreens.Tally(ledgers, "Rao & Sons " + Number).Single());
            Assert.Equal("Sales Accounts", Migration.MigrationScreens.Tally(ledgers, "Sales @ 5% " + Number).Single()[0]);
        }
    }
}
