using System;
using System.Data;
using System.Linq;
using System.Reflection;
using BusinessEntity;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using Utility;
using Xunit;

namespace Tests.Templates
{
    /// <summary>
    /// The ledger master screen uploads its rows through the request templates it reads from the
    /// program's resources; the Tally stand-in creates them and the read side then lists them.
    /// </summary>
    [Collection("LocalDb")]
    public class LedgerImportTests
    {
        [Fact]
        public void MasterDataImportFormCreatesTheLedgersAndFlagsAnExistingOne()
        {
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            var fileUtility = new FileUtility();
            var table = new DataTable();
            foreach (var column in new[] { "TransactionType", "Name", "Parent", "State", "Address1", "Address2", "Address3", "Address4", "PinCode",
                "GST_Registration_Type", "PartyGSTIN", "Credit", "Debit", "IsGstApplicable", "InventoryAffected", "HSNCode", "GstRate", "Status", "StatusComments" })
                table.Columns.Add(column);
            var suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            table.Rows.Add("MASTER", "Rao & Sons " + suffix, "Sundry Debtors", "Karnataka", "9 Hill Road", "Mysuru", "", "", "570001", "Regular", "29AAACR1234A1Z5", "", "1500");
            table.Rows.Add("MASTER", "Sales @ 5% " + suffix, "Sales Accounts", "", "", "", "", "", "", "", "", "", "", "Applicable", "Yes", "8528", "5");
            table.Rows.Add("MASTER", "Mehta Electronics", "Sundry Debtors", "Maharashtra", "", "", "", "", "", "Regular", "", "", "");

            using (var form = new MasterDataImportForm(fileUtility, new UIHelper(fileUtility, metadata), metadata))
            {
                var upload = typeof(MasterDataImportForm).GetMethod("Upload", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DataRow) }, null);
                foreach (DataRow row in table.Rows) upload.Invoke(form, new object[] { row });
            }

            Assert.Equal(new[] { "Uploaded", "Uploaded", "Failed" }, table.Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            Assert.Contains("already exists", table.Rows[2]["StatusComments"].ToString());
            var party = new LedgerDL().GetSalesLedgerForPartyName().Single(l => l.Name == "Rao & Sons " + suffix);
            Assert.Equal(("Sundry Debtors", "Karnataka", "570001", "29AAACR1234A1Z5", "9 Hill Road"), (party.Parent, party.State, party.PinCode, party.PartyGSTIN, party.Address1));
            Assert.Contains(new LedgerDL().GetAllLedgers(), l => l.Name == "Sales @ 5% " + suffix && l.Parent == "Sales Accounts");
        }
    }
}
