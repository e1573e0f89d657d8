using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessLayer;
using DataLayer;
using JaldeTix.ECommerce.Amazon.B2B;
using JaldeTix.Helper;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.ListView;
using Utility;
using Xunit;

namespace Tests.ECommerce1
{
    /// <summary>
    /// Amazon reports through their field mapping screens, against the Tally stand-in's company.
    /// The local stores go to a fresh XDG_CONFIG_HOME.
    /// </summary>
    [Collection("LocalDb")]
    public class AmazonToTallyTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "ecom1-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public AmazonToTallyTests()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// The report goes through the mapping screen: the chosen columns are kept for the company
        /// and offered again, and the rows open in the e-commerce sales upload screen. (Its
        /// upload needs the sheet templates the installer puts under Data/Spreadsheet.)
        /// </summary>
        [Fact]
        public void AmazonB2BReport_MappingIsKeptAndOfferedAgain_AndOpensTheSalesScreen()
        {
            string file = Path.Combine(_root, "amazon-b2b.csv");
            File.WriteAllLines(file, new[]
            {
                "Transaction Type,Invoice Number,Invoice Date,Order Id,Order Date,Buyer Name,Customer Bill To Gstid,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate,Remarks",
                "Shipment,AMZ-1,2024-04-15,O-1,2024-04-14,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,2,16000,0.09,0,Sent by air",
            });
            var table = new ExcelDataUtility.CsvDataHelper().ReadExcelData(file);
            var company = new CompanyBL().GetAllCompanies().First();
            var entityMetadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            var fileUtility = new FileUtility();
            var uiHelper = new UIHelper(fileUtility, entityMetadata);
            var settings = new AmazonDataSettings
            {
                AmazonFileName = file,
                AmazonSettingsList = new List<AmazonSettings> { new AmazonSettings { StateName = "Within State", TaxRate = "Tax - 18%", VoucherType = "GST Sales", SalesLedger = "Sales @ 18%" } },
                AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings> { new AmazonGstLedgerSettings { TaxRate = "Tax - 18%", CGST = "CGST", SGST = "SGST", IGST = "IGST" } },
            };

            using (var mapping = new AmazonB2BFieldMappingWithInventoryForm(fileUtility, uiHelper, entityMetadata, settings, table))
            {
                mapping.Show();
                // The defaults name the report's columns; the narration is picked by hand.
                Assert.Equal(new object[] { "Invoice Number" }, Find<SfComboBox>(mapping, "cbInvoiceNumber").SelectedItems);
                Find<SfComboBox>(mapping, "cbNarration").SelectedItems.Add("Remarks");
                Start.StartScreensTests.Dismissing(() => Find<SfButton>(mapping, "btnLoad").PerformClick());
            }
            Assert.Contains(uiHelper.GetAmazonB2BFieldMappings(company.Guid), m => m.PririRaColumnName == "Narration" && m.AmazonColumnName == "Remarks");
            using (var again = new AmazonB2BFieldMappingWithInventoryForm(fileUtility, uiHelper, entityMetadata, settings, table))
            {
                again.Show();
                Assert.Equal(new object[] { "Remarks" }, Find<SfComboBox>(again, "cbNarration").SelectedItems);
            }
            var sales = Application.OpenForms.OfType<JaldeTix.ECommerce.SalesWithInventoryForm>().Single();
            Start.StartScreensTests.Dismissing(sales.Close);
        }
    }
}
