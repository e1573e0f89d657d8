using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Syncfusion.WinForms.DataGrid;
using Xunit;
using static Tests.Screen;

namespace Tests.Template
{
    /// <summary>
    /// The questionnaire templates: after the mapping the questionnaire is answered (voucher type, one
    /// sales or purchase ledger, one set of GST ledgers) and its Load opens the upload screen with the rows.
    /// </summary>
    public partial class TemplateJobTests
    {
        private const string Taxes = ",CGST Rate,CGST Value,SGST Rate,SGST Value,IGST Rate,IGST Value", UnknownItem = "Inventory does not exists in tally.";
        /// <summary>The questionnaire is answered with a ledger on each rate's row instead of one common ledger.</summary>
        private bool ledgerPerRate;

        /// <summary>
        /// Maps the file, answers the questionnaire, verifies and uploads; voucher A reaches the stand-in and B does not;
        /// the mapping and the answers are offered again. Gives the flag notes and voucher A as the stand-in holds it.
        /// </summary>
        private (List<string> Notes, XElement Voucher) RunQuestionnaire(string button, string side, params string[] lines)
        {
            string file = WriteFile(lines.Select(l => l.Replace("{n}", Number)).ToArray());
            var questionnaire = Map(button, file);
            Find<RadioButton>(questionnaire, (ledgerPerRate ? "rbPctWise" : "rbCommon") + side + "Ledger").Checked = true;
            // With a ledger per rate, the disabled common ledger still holds an earlier pick.
            Find<ComboBox>(questionnaire, "cb" + side + "LedgerNames").SelectedItem = (ledgerPerRate ? "Interstate " : "") + side + " @ 18%";
            Find<RadioButton>(questionnaire, "rbCommonGstLedger").Checked = true;
            foreach (var (grid, column, value) in new[] { ("dgSettingLayout", "VoucherType", side), ("dgGstLedgerSetting", "CGST", "CGST"), ("dgGstLedgerSetting", "SGST", "SGST"), ("dgGstLedgerSetting", "IGST", "IGST") })
            {
                var view = Find<SfDataGrid>(questionnaire, grid).View;
                foreach (var record in view.Records) view.GetPropertyAccessProvider().SetValue(record.Data, column, value);
                if (ledgerPerRate && grid == "dgSettingLayout") foreach (var record in view.Records) view.GetPropertyAccessProvider().SetValue(record.Data, side + "Ledger", side + " @ 18%");
            }
            messages.AddRange(Dismissing(() => Find<Button>(questionnaire, "btnLoad").PerformClick()));
            var (notes, statuses) = VerifyAndUpload(Application.OpenForms.Cast<Form>().Last());
            Assert.True(statuses.Count == 1 && statuses[0] == "Uploaded", string.Join("\n", statuses.Concat(messages).Concat(notes)));
            var vouchers = XDocument.Parse(Vouchers(side)).Descendants("VOUCHER").ToList();
            Assert.DoesNotContain(vouchers, v => (string)v.Element("VOUCHERNUMBER") == "B" + Number);
            AssertOfferedAgain(button, file);
            var again = Map(button, file);
            Assert.True(Find<RadioButton>(again, (ledgerPerRate ? "rbPctWise" : "rbCommon") + side + "Ledger").Checked);
            if (!ledgerPerRate) Assert.Equal(side + " @ 18%", Find<ComboBox>(again, "cb" + side + "LedgerNames").Text);
            var saved = (System.Collections.IList)again.GetType().GetProperty(again.GetType().Name.Replace("QuestionnaireForm", "SettingsList")).GetValue(again);
            Assert.NotEmpty(saved);
            Assert.All(saved.Cast<object>(), setting => Assert.Equal(side, setting.GetType().GetProperty("VoucherType").GetValue(setting)));
            if (ledgerPerRate) Assert.All(saved.Cast<object>(), setting => Assert.Equal(side + " @ 18%", setting.GetType().GetProperty(side + "Ledger").GetValue(setting)));
            return (notes, vouchers.Single(v => (string)v.Element("VOUCHERNUMBER") == "A" + Number));
        }

        /// <summary>Voucher A carries its stock item; B, naming an item Tally lacks, is the one flagged.</summary>
        private static void ItemOf(string item, (List<string> Notes, XElement Voucher) run)
        {
            Assert.Equal(new[] { UnknownItem }, run.Notes);
            Assert.Equal(item, run.Voucher.Descendants("STOCKITEMNAME").Single().Value);
        }

        [Fact]
        public void SalesWithInventoryTemplate() => ItemOf("LED Monitor 24in", RunQuestionnaire("btnSalesWithInventoryFromTemplate", "Sales",
            "Invoice Date,Invoice Number,Customer Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount" + Taxes,
            "2024-04-15,A{n},Mehta Electronics,LED Monitor 24in,1,9000,Nos,9000,9,810,9,810,,", "2024-04-16,B{n},Mehta Electronics,LED Monitor 42in,1,9000,Nos,9000,9,810,9,810,,"));

        [Fact]
        public void PurchaseWithInventoryTemplate() => ItemOf("Wireless Keyboard", RunQuestionnaire("btnPurchaseWithInventoryFromTemplate", "Purchase",
            "Invoice Date,Invoice Number,Supplier Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount" + Taxes,
            "2024-04-15,A{n},Sharma Suppliers,Wireless Keyboard,10,900,Nos,9000,9,810,9,810,,", "2024-04-16,B{n},Sharma Suppliers,Wired Keyboard,10,900,Nos,9000,9,810,9,810,,"));

        [Fact]
        public void SalesWithInventoryWithBatchTemplate() => ItemOf("LED Monitor 24in", RunQuestionnaire("btnSalesWithInventoryWithBatchTemplate", "Sales",
            "Invoice Date,Invoice Number,Customer Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Batch Number,Godown Name" + Taxes,
            "2024-04-15,A{n},Mehta Electronics,LED Monitor 24in,1,9000,Nos,9000,B1,Main Location,9,810,9,810,,", "2024-04-16,B{n},Mehta Electronics,LED Monitor 42in,1,9000,Nos,9000,B1,Main Location,9,810,9,810,,"));
    }
}
