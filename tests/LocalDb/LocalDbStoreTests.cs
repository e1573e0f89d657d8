/*
 * Exercises the local stores that keep settings and mappings as files under the application data
 * folder. Each test saves entries through a business-layer class, reads them back, checks what
 * another company id or store sees, and deletes them again. Stores built with a company Guid keep
 * each company's entries apart, while the Tally ledger map, app settings and user info take no
 * company. The tests share the LocalDb collection, so they run one at a time in the environment
 * the AppData base sets up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using BusinessEntity.SalesTemplate;
using LocalDbBusinessLayer;
using LocalDbBusinessLayer.ECommerce.Amazon;
using LocalDbBusinessLayer.SalesTemplate;
using LocalDbDataLayer.ECommerce.Amazon;
using Xunit;

namespace Tests.LocalDb
{
    /// <summary>
    /// Tests in this collection never run in parallel with each other or with other collections,
    /// since they change the process-wide XDG_CONFIG_HOME and share its folder.
    /// </summary>
    [CollectionDefinition("LocalDb", DisableParallelization = true)]
    public class LocalDbCollection { }

    /// <summary>
    /// The stores live under the user's application data folder, which Mono takes from
    /// XDG_CONFIG_HOME; each test points it at a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class LocalDbStoreTests : AppData
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own company id and
        /// starts from empty company stores.
        /// </summary>
        private readonly Guid _company = Guid.NewGuid();

        [Fact]
        public void StoresAreFilesUnderTheApplicationDataFolder()
        {
            // Only a read is done here, and the test requires that the store file at
            // PririRaApp/LocalDb/AppSettings/AppSettings.db exists afterwards.
            new AppSettingsBl().GetAppSettings();
            Assert.True(File.Exists(Path.Combine(Root, "PririRaApp", "LocalDb", "AppSettings", "AppSettings.db")));
        }

        [Fact]
        public void SalesTemplateSettings_SavedReadAndDeleted()
        {
            var bl = new SalesTemplateSettingBl(_company);
            // A fresh company must read as two empty lists, not as null.
            Assert.Empty(bl.GetSalesTemplateSettings());
            Assert.Empty(bl.GetSalesTemplateGstLedgerSettings());

            // One call saves both the settings and the GST ledger settings, and the last argument
            // becomes the saved settings' CreatedBy.
            bl.AddSalesTemplateSettings(
                new List<SalesTemplateSettings> { new SalesTemplateSettings { IsCommonCustomer = true, ShippingExpenseLedgerName = "Freight", CessLedgerName = "Cess", StateName = "Goa", TaxRate = "18", VoucherType = "Sales", CustomerName = "Cash", SalesLedger = "Sales 18%", SGST = "SGST 9", CGST = "CGST 9", IGST = "IGST 18" } },
                new List<SalesTemplateGstLedgerSettings> { new SalesTemplateGstLedgerSettings { TaxRate = "5", SGST = "S2.5", CGST = "C2.5", IGST = "I5" } },
                "tester");

            var setting = Assert.Single(bl.GetSalesTemplateSettings());
            Assert.True(setting.IsCommonCustomer);
            // IsCommonGstLedger was never set, so it must come back false.
            Assert.False(setting.IsCommonGstLedger);
            // Comparing the fields as one array gives a single failure that shows every mismatch
            // at once.
            Assert.Equal(new[] { "Freight", "Cess", "Goa", "18", "Sales", "Cash", "Sales 18%", "IGST 18", "tester" },
                new[] { setting.ShippingExpenseLedgerName, setting.CessLedgerName, setting.StateName, setting.TaxRate, setting.VoucherType, setting.CustomerName, setting.SalesLedger, setting.IGST, setting.CreatedBy });
            var gst = Assert.Single(bl.GetSalesTemplateGstLedgerSettings());
            Assert.Equal("5|S2.5|C2.5|I5", string.Join("|", gst.TaxRate, gst.SGST, gst.CGST, gst.IGST));
            // A store opened with another company id must see nothing of this company's settings.
            Assert.Empty(new SalesTemplateSettingBl(Guid.NewGuid()).GetSalesTemplateSettings());

            // One delete empties both lists.
            bl.DeleteSalesTemplateSettings();
            Assert.Empty(bl.GetSalesTemplateSettings());
            Assert.Empty(bl.GetSalesTemplateGstLedgerSettings());
        }

        [Fact]
        public void SalesTemplateFieldMapping_SavedPerTemplateListedAndDeleted()
        {
            // Opened without a template name, the class lists names; opened with "Shop A", it
            // reads and writes that template's mappings.
            Assert.Empty(new SalesTemplateFieldMappingBl(_company).GetSalesTemplateNames());
            var bl = new SalesTemplateFieldMappingBl(_company, "Shop A");
            Assert.Empty(bl.GetSalesTemplateFieldMappings());

            bl.AddSalesTemplateFieldMapping(new List<SalesTemplateFieldMapping>
            {
                new SalesTemplateFieldMapping { PririRaColumnName = "Invoice No", SalesTemplateColumnName = "Bill" },
                new SalesTemplateFieldMapping { PririRaColumnName = "Date", SalesTemplateColumnName = "Bill Date" },
            }, "tester");

            // The pairs must come back in the order they were saved.
            Assert.Equal(new[] { "Invoice No=Bill", "Date=Bill Date" }, bl.GetSalesTemplateFieldMappings().Select(m => m.PririRaColumnName + "=" + m.SalesTemplateColumnName));
            Assert.Equal(new[] { "Shop A" }, new SalesTemplateFieldMappingBl(_company).GetSalesTemplateNames());

            bl.DeleteSalesTemplateFieldMappings();
            // Deleting the only template's mappings also takes that template off the list of
            // names.
            Assert.Empty(new SalesTemplateFieldMappingBl(_company).GetSalesTemplateNames());
            // A blank template name would put the file in the folder the names are listed from.
            Assert.Throws<Exception>(() => new SalesTemplateFieldMappingBl(_company, " ").AddSalesTemplateFieldMapping(new List<SalesTemplateFieldMapping>(), "tester"));
        }

        [Fact]
        public void AmazonFieldMapping_SavedReadAndDeletedPerCompany()
        {
            var bl = new AmazonB2BFieldMappingBl(_company);
            Assert.Empty(bl.GetAmazonB2BFieldMappings());

            // AmazonFieldMapping takes the program's column name first and Amazon's column name
            // second, as the read-back shows.
            bl.AddAmazonB2BFieldMapping(new List<AmazonFieldMapping> { new AmazonFieldMapping("Invoice No", "invoice-number") }, "tester");

            var mapping = Assert.Single(bl.GetAmazonB2BFieldMappings());
            Assert.Equal("Invoice No|invoice-number|tester", string.Join("|", mapping.PririRaColumnName, mapping.AmazonColumnName, mapping.CreatedBy));
            Assert.Empty(new AmazonB2BFieldMappingBl(Guid.NewGuid()).GetAmazonB2BFieldMappings());
            // B2C mappings are kept apart from B2B ones, so the same company's B2C list stays
            // empty.
            Assert.Empty(new AmazonB2CFieldMappingBl(_company).GetAmazonB2CFieldMappings());

            bl.DeleteAmazonB2BFieldMappings();
            Assert.Empty(bl.GetAmazonB2BFieldMappings());
        }

        [Fact]
        public void LedgerMappings_SavedReadAndDeleted()
        {
            // The Tally ledger map takes no company id, unlike the TCS mapper.
            var tally = new TallyLedgerMappingBl();
            var tcs = new AmazonTcsLedgerMapperBl(_company);
            Assert.Empty(tally.GetLedgersMap());
            Assert.Empty(tcs.GetAmazonTcsLedgerMapper());

            tally.AddLedgersMap(new List<ILedgerMappingEntity> { new LedgerMappingEntity { SourceLedgerName = "Bank", DestinationLedgerName = "HDFC Bank" } }, "tester");
            tcs.AddAmazonTcsLedgerMapper(new List<AmazonTcsMapping> { new AmazonTcsMapping("TCS-IGST", "TCS Receivable") }, "tester");

            var map = Assert.Single(tally.GetLedgersMap());
            // Joining source and destination lets one assert check both values and their
            // direction.
            Assert.Equal("Bank>HDFC Bank", map.SourceLedgerName + ">" + map.DestinationLedgerName);
            var tcsMap = Assert.Single(tcs.GetAmazonTcsLedgerMapper());
            Assert.Equal("TCS-IGST>TCS Receivable", tcsMap.AmazonTcsLedgerName + ">" + tcsMap.AmazonTcsLedgerValue);

            tally.DeleteLedgersMap();
            tcs.DeleteAmazonTcsLedgerMapper();
            Assert.Empty(tally.GetLedgersMap());
            Assert.Empty(tcs.GetAmazonTcsLedgerMapper());
        }

        [Fact]
        public void AppSettings_SavedReadByNameAndDeleted()
        {
            var bl = new AppSettingsBl();
            Assert.Empty(bl.GetAppSettings());
            // The uploader reads the port this way and keeps its default when the value is blank.
            Assert.Null(bl.GetAppSettings("Odbc_Port").AppSettingsValue);

            bl.AddAppSettings(new List<IPririRaAppSettings> { new PririRaAppSettings("Odbc_Port", "9001"), new PririRaAppSettings("Theme", "Dark") }, "tester");

            // Two differently named settings make two entries.
            Assert.Equal(2, bl.GetAppSettings().Count);
            var port = bl.GetAppSettings("Odbc_Port");
            Assert.Equal("9001|tester", port.AppSettingsValue + "|" + port.CreatedBy);
            // A null name also gives back an object, whose name is null, rather than a null
            // result.
            Assert.Null(bl.GetAppSettings(null).AppSettingsName);

            bl.DeleteAllAppSettings();
            Assert.Empty(bl.GetAppSettings());
        }

        [Fact]
        public void UserInfo_SavedReadAndDropped()
        {
            var bl = new UserInfoBl();
            // With nothing saved, the user info is null, not an empty object.
            Assert.Null(bl.GetUserInfo());

            // User info is a free dictionary from names to values, read back through
            // UserInformation.
            bl.AddUserInfo(new Dictionary<string, string> { { "UserName", "asha" }, { "Email", "asha@example.com" } });

            var info = bl.GetUserInfo();
            Assert.Equal("asha", info.UserInformation["UserName"]);
            Assert.Equal("asha@example.com", info.UserInformation["Email"]);

            // DropUserInfo returns the store to its empty state, so the next read gives null
            // again.
            bl.DropUserInfo();
            Assert.Null(bl.GetUserInfo());
        }
    }
}
