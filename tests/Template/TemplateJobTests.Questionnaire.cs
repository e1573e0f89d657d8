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

        /// <summary>
        /// Maps the file, answers the questionnaire, verifies and uploads; voucher A reaches the stand-in
        /// with its stock item and B does not; the mapping and the answers are offered again. Returns the flag notes.
        /// </summary>
        private List<string> RunQuestionnaire(string button, string side, string item, params string[] lines)
        {
            string file = WriteFile(lines.Select(l => l.Replace("{n}", Number)).ToArray());
            var questionnaire = Map(button, file);
            Find<RadioButton>(questionnaire, "rbCommon" + side + "Ledger").Checked = true;
            Find<ComboBox>(questionnaire, "cb" + side + "LedgerNames").SelectedItem = side + " @ 18%";
            Find<RadioButton>(questionnaire, "rbCommonGstLedger").Checked = true;
            foreach (var (grid, column, value) in new[] { ("dgSettingLayout", "VoucherType", side), ("dgGstLedgerSetting", "CGST", "CGST"), ("dgGstLedgerSetting", "SGST", "SGST"), ("dgGstLedgerSetting", "IGST", "IGST") })
            {
                var view = Find<SfDataGrid>(questionnaire, grid).View;
                foreach (var record in view.Records) view.GetPropertyAccessProvider().SetValue(record.Data, column, value);
            }
            messages.AddRange(Dismissing(() => Find<Button>(questionnaire, "btnLoad").PerformClick()));
            var (notes, statuses) = VerifyAndUpload(Application.OpenForms.Cast<Form>().Last());
            Assert.True(statuses.Count > 0, "Nothing uploaded; the screens said: " + string.Join("\n", messages.Concat(notes)));
            Assert.True(statuses.All(s => s == "Uploaded"), string.Join("\n", statuses));
            var vouchers = XDocument.Parse(Vouchers(side)).Descendants("VOUCHER").ToList();
            Assert.Equal(item, vouchers.Single(v => (string)v.Element("VOUCHERNUMBER") == "A" + Number).Descendants("STOCKITEMNAME").Single().Value);
            Assert.DoesNotContain(vouchers, v => (string)v.Element("VOUCHERNUMBER") == "B" + Number);
            AssertOfferedAgain(button, file);
            var again = Map(button, file);
            Assert.True(Find<RadioButton>(again, "rbCommon" + side + "Ledger").Checked);
            Assert.Equal(side + " @ 18%", Find<ComboBox>(again, "cb" + side + "LedgerNames").Text);
            return notes;
        }

        [Fact]
        public void SalesWithInventoryTemplate() => Assert.Equal(new[] { UnknownItem }, RunQuestionnaire("btnSalesWithInventoryFromTemplate", "Sales", "LED Monitor 24in",
            "Invoice Date,Invoice Number,Customer Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount" + Taxes,
            "2024-04-15,A{n},Mehta Electronics,LED Monitor 24in,1,9000,Nos,9000,9,810,9,810,,", "2024-04-16,B{n},Mehta Electronics,LED Monitor 42in,1,9000,Nos,9000,9,810,9,810,,"));

        [Fact]
        public void PurchaseWithInventoryTemplate() => Assert.Equal(new[] { UnknownItem }, RunQuestionnaire("btnPurchaseWithInventoryFromTemplate", "Purchase", "Wireless Keyboard",
            "Invoice Date,Invoice Number,Supplier Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount" + Taxes,
            "2024-04-15,A{n},Sharma Suppliers,Wireless Keyboard,10,900,Nos,9000,9,810,9,810,,", "2024-04-16,B{n},Sharma Suppliers,Wired Keyboard,10,900,Nos,9000,9,810,9,810,,"));

        [Fact]
        public void SalesWithInventoryWithBatchTemplate() => Assert.Equal(new[] { UnknownItem }, RunQuestionnaire("btnSalesWithInventoryWithBatchTemplate", "Sales", "LED Monitor 24in",
            "Invoice Date,Invoice Number,Customer Name,Inventory Name,Inventory Qty,Inventory Rate,Inventory UOM,Inventory Amount,Batch Number,Godown Name" + Taxes,
            "2024-04-15,A{n},Mehta Electronics,LED Monitor 24in,1,9000,Nos,9000,B1,Main Location,9,810,9,810,,", "2024-04-16,B{n},Mehta Electronics,LED Monitor 42in,1,9000,Nos,9000,B1,Main Location,9,810,9,810,,"));
    }
}
