/*
 * Keeps Shopify B2C ledger settings for one company in a per-company SQLite file, using two
 * tables. ShopifyB2CSettings holds one row per setting, with its flags, ledger names, state, tax
 * rate and GST ledgers. ShopifyB2CGstLedgerSettings holds tax-rate-to-GST-ledger rows. The
 * constructor only fixes the file path. Private helpers create each table on demand and insert a
 * list into it, and the public methods combine these helpers, so reads and deletes work even
 * before anything has been saved. Saving appends to both tables without clearing them, so
 * replacing stored settings means calling DeleteShopifyB2CSettings first.
 */
using BusinessEntity.ECommerce.Shopify;
using LocalDbDataLayer.Interface.ECommerce.Shopify;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Shopify
{
    public class ShopifyB2CSettingDl : IShopifyB2CSettingDl
    {
        /// <summary>
        /// Logger named after this class. Each catch block below writes the exception detail here
        /// and then rethrows with a bare throw, which keeps the original stack trace.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once by the constructor and shared by every method below. Both tables live in the
        /// single file it names.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// The folder layout is the same as for the Meesho mapping store: ApplicationData, then
        /// PririRaApp, LocalDb, Tally and the company id. So one company folder can hold several
        /// .db files. Here the file is ShopifySettingB2C.db, or ShopifySalesReturnSettingB2C.db
        /// when isSalesReturn is true, which keeps sales-return settings apart from sales settings.
        /// </summary>
        public ShopifyB2CSettingDl(Guid companyId, bool isSalesReturn = false)
        {
            string appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The Tally folder is checked and created first, and the per-company folder inside it
            // next. Once both exist, opening a connection only has to create the file itself.
            if (!Directory.Exists(Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally"));
            }

            string localDbDirectoryPath = Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbDirectoryPath))
            {
                Directory.CreateDirectory(localDbDirectoryPath);
            }

            string localDbPath = Path.Combine(localDbDirectoryPath, isSalesReturn ? "ShopifySalesReturnSettingB2C.db" : "ShopifySettingB2C.db");
            // FailIfMissing=false lets the first Open create the database file. Pooling=false
            // makes each disposed connection really close, so each method leaves no open handle on
            // the file.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Opens a short-lived connection only to run CREATE TABLE IF NOT EXISTS. Its callers then
        /// open a second connection for their own statements. Running it when the table already
        /// exists changes nothing, which is why it is called before every insert, read and delete
        /// on this table.
        /// </summary>
        private void CreateShopifyB2CSettingsTable()
        {
            try
            {

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        localDbCmd.CommandText = "CREATE TABLE IF NOT EXISTS ShopifyB2CSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Shopify B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as CreateShopifyB2CSettingsTable, applied to the six-column tax-rate table.
        /// It is called before every insert, read and delete on ShopifyB2CGstLedgerSettings.
        /// </summary>
        private void CreateShopifyB2CGstLedgerSettingsTable()
        {
            try
            {

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        localDbCmd.CommandText = "CREATE TABLE IF NOT EXISTS ShopifyB2CGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Shopify B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This private overload is reached only through the public three-argument
        /// AddShopifyB2CSettings. The two are told apart by their parameter lists. It makes sure
        /// the table exists, then inserts one row per list item over a single connection.
        /// </summary>
        private void AddShopifyB2CSettings(List<ShopifySettings> ShopifySettings, string userName)
        {
            try
            {
                // The table is created on its own connection before this method's connection
                // opens. An INSERT into a missing table would fail.
                CreateShopifyB2CSettingsTable();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {

                        // A null list inserts nothing but still leaves the table created. An empty
                        // list behaves the same way.
                        if (ShopifySettings != null)
                        {
                            foreach (var shopifySetting in ShopifySettings)
                            {
                                // Each setting runs its own INSERT with no enclosing transaction.
                                // If the fourth of six rows fails, the first three stay in the
                                // file and the exception is rethrown.
                                localDbCmd.CommandText = "INSERT INTO ShopifyB2CSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The command is reused for every row, so clearing removes the
                                // previous row's sixteen parameters before the new ones are bound.
                                localDbCmd.Parameters.Clear();

                                SQLiteParameter pIsCommonCustomer = localDbCmd.CreateParameter();
                                pIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                // The four flags are bound as bool values. GetShopifyB2CSettings
                                // reads them back with GetBoolean at ordinals 0 to 3.
                                pIsCommonCustomer.Value = shopifySetting.IsCommonCustomer;
                                localDbCmd.Parameters.Add(pIsCommonCustomer);

                                SQLiteParameter pIsAccountingWithInventory = localDbCmd.CreateParameter();
                                pIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                pIsAccountingWithInventory.Value = shopifySetting.IsAccountingWithInventory;
                                localDbCmd.Parameters.Add(pIsAccountingWithInventory);

                                SQLiteParameter pIsCommonSalesLedger = localDbCmd.CreateParameter();
                                pIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                pIsCommonSalesLedger.Value = shopifySetting.IsCommonSalesLedger;
                                localDbCmd.Parameters.Add(pIsCommonSalesLedger);

                                SQLiteParameter pIsCommonGstLedger = localDbCmd.CreateParameter();
                                pIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                pIsCommonGstLedger.Value = shopifySetting.IsCommonGstLedger;
                                localDbCmd.Parameters.Add(pIsCommonGstLedger);

                                SQLiteParameter pShippingExpenseLedgerName = localDbCmd.CreateParameter();
                                pShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                pShippingExpenseLedgerName.Value = shopifySetting.ShippingExpenseLedgerName;
                                localDbCmd.Parameters.Add(pShippingExpenseLedgerName);

                                SQLiteParameter pGiftWrapExpenseLedgerName = localDbCmd.CreateParameter();
                                pGiftWrapExpenseLedgerName.ParameterName = "@GiftWrapExpenseLedgerName";
                                pGiftWrapExpenseLedgerName.Value = shopifySetting.GiftWrapExpenseLedgerName;
                                localDbCmd.Parameters.Add(pGiftWrapExpenseLedgerName);

                                SQLiteParameter pState = localDbCmd.CreateParameter();
                                pState.ParameterName = "@State";
                                // The State column is filled from the StateName property.
                                // GetShopifyB2CSettings maps it back the same way.
                                pState.Value = shopifySetting.StateName;
                                localDbCmd.Parameters.Add(pState);

                                SQLiteParameter pTaxRate = localDbCmd.CreateParameter();
                                pTaxRate.ParameterName = "@TaxRate";
                                pTaxRate.Value = shopifySetting.TaxRate;
                                localDbCmd.Parameters.Add(pTaxRate);

                                SQLiteParameter pVoucherType = localDbCmd.CreateParameter();
                                pVoucherType.ParameterName = "@VoucherType";
                                pVoucherType.Value = shopifySetting.VoucherType;
                                localDbCmd.Parameters.Add(pVoucherType);

                                SQLiteParameter pCustomerName = localDbCmd.CreateParameter();
                                pCustomerName.ParameterName = "@CustomerName";
                                pCustomerName.Value = shopifySetting.CustomerName;
                                localDbCmd.Parameters.Add(pCustomerName);

                                SQLiteParameter pSalesLedger = localDbCmd.CreateParameter();
                                pSalesLedger.ParameterName = "@SalesLedger";
                                pSalesLedger.Value = shopifySetting.SalesLedger;
                                localDbCmd.Parameters.Add(pSalesLedger);

                                SQLiteParameter pSGST = localDbCmd.CreateParameter();
                                pSGST.ParameterName = "@SGST";
                                pSGST.Value = shopifySetting.SGST;
                                localDbCmd.Parameters.Add(pSGST);

                                SQLiteParameter pCGST = localDbCmd.CreateParameter();
                                pCGST.ParameterName = "@CGST";
                                pCGST.Value = shopifySetting.CGST;
                                localDbCmd.Parameters.Add(pCGST);

                                SQLiteParameter pIGST = localDbCmd.CreateParameter();
                                pIGST.ParameterName = "@IGST";
                                pIGST.Value = shopifySetting.IGST;
                                localDbCmd.Parameters.Add(pIGST);

                                SQLiteParameter pCreatedBy = localDbCmd.CreateParameter();
                                pCreatedBy.ParameterName = "@CreatedBy";
                                pCreatedBy.Value = userName;
                                localDbCmd.Parameters.Add(pCreatedBy);

                                SQLiteParameter pCreatedDate = localDbCmd.CreateParameter();
                                pCreatedDate.ParameterName = "@CreatedDate";
                                // The time is taken once per row, so rows from one call can carry
                                // slightly different times.
                                pCreatedDate.Value = DateTime.Now;
                                localDbCmd.Parameters.Add(pCreatedDate);


                                localDbCmd.ExecuteNonQuery();
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {

                _logger.Error("Exception while adding Shopify B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Mirrors the settings insert for the GST ledger table: it creates the table, then inserts
        /// one row per item, with four values from the item plus userName and the current time.
        /// </summary>
        private void AddShopifyB2CGstLedgerSettings(List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettings, string userName)
        {
            try
            {

                CreateShopifyB2CGstLedgerSettingsTable();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        // A null list skips the inserts, but the table has already been created
                        // above.
                        if (ShopifyGstLedgerSettings != null)
                        {
                            foreach (var shopifyGstLedger in ShopifyGstLedgerSettings)
                            {
                                // There is no transaction here either, so rows inserted before a
                                // failure remain stored.
                                localDbCmd.CommandText = "INSERT INTO ShopifyB2CGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Clearing keeps each row bound to its own six parameters on the
                                // reused command.
                                localDbCmd.Parameters.Clear();

                                SQLiteParameter pTaxRate = localDbCmd.CreateParameter();
                                pTaxRate.ParameterName = "@TaxRate";
                                pTaxRate.Value = shopifyGstLedger.TaxRate;
                                localDbCmd.Parameters.Add(pTaxRate);

                                SQLiteParameter pSGST = localDbCmd.CreateParameter();
                                pSGST.ParameterName = "@SGST";
                                pSGST.Value = shopifyGstLedger.SGST;
                                localDbCmd.Parameters.Add(pSGST);

                                SQLiteParameter pCGST = localDbCmd.CreateParameter();
                                pCGST.ParameterName = "@CGST";
                                pCGST.Value = shopifyGstLedger.CGST;
                                localDbCmd.Parameters.Add(pCGST);

                                SQLiteParameter pIGST = localDbCmd.CreateParameter();
                                pIGST.ParameterName = "@IGST";
                                pIGST.Value = shopifyGstLedger.IGST;
                                localDbCmd.Parameters.Add(pIGST);

                                SQLiteParameter pCreatedBy = localDbCmd.CreateParameter();
                                pCreatedBy.ParameterName = "@CreatedBy";
                                pCreatedBy.Value = userName;
                                localDbCmd.Parameters.Add(pCreatedBy);

                                SQLiteParameter pCreatedDate = localDbCmd.CreateParameter();
                                pCreatedDate.ParameterName = "@CreatedDate";
                                pCreatedDate.Value = DateTime.Now;
                                localDbCmd.Parameters.Add(pCreatedDate);


                                localDbCmd.ExecuteNonQuery();
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {

                _logger.Error("Exception while adding Shopify B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the settings list first and the GST ledger list second, each on its own
        /// connection and with no shared transaction. If the settings insert throws, the GST list
        /// is not written at all. If the GST insert throws, the settings rows already saved remain.
        /// A failure inside either helper is logged there and again here before it reaches the
        /// caller.
        /// </summary>
        public void AddShopifyB2CSettings(List<ShopifySettings> ShopifySettings, List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettings, string userName)
        {
            try
            {
                AddShopifyB2CSettings(ShopifySettings, userName);
                AddShopifyB2CGstLedgerSettings(ShopifyGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Shopify setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns one ShopifySettings per row in storage order, or an empty list when the table
        /// has no rows. The table is created first, so a read on a fresh file does not fail on a
        /// missing table.
        /// </summary>
        public List<ShopifySettings> GetShopifyB2CSettings()
        {
            try
            {
                List<ShopifySettings> ShopifySettingsList = new List<ShopifySettings>();

                CreateShopifyB2CSettingsTable();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        localDbCmd.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM ShopifyB2CSettings";
                        using (var localDbReader = localDbCmd.ExecuteReader())
                        {
                            // When HasRows is false the loop is skipped, and the empty list
                            // created above is returned.
                            if (localDbReader.HasRows)
                            {
                                while (localDbReader.Read())
                                {
                                    ShopifySettings shopifySetting = new ShopifySettings();
                                    {
                                        // The ordinals follow the SELECT column list above. Every
                                        // text column stored as NULL is read as null, while a NULL flag
                                        // makes GetBoolean throw and the whole read fail.
                                        shopifySetting.IsCommonCustomer = localDbReader.GetBoolean(0);
                                        shopifySetting.IsAccountingWithInventory = localDbReader.GetBoolean(1);
                                        shopifySetting.IsCommonSalesLedger = localDbReader.GetBoolean(2);
                                        shopifySetting.IsCommonGstLedger = localDbReader.GetBoolean(3);
                                        shopifySetting.ShippingExpenseLedgerName = localDbReader.IsDBNull(4) ? null : localDbReader.GetString(4);
                                        shopifySetting.GiftWrapExpenseLedgerName = localDbReader.IsDBNull(5) ? null : localDbReader.GetString(5);
                                        shopifySetting.StateName = localDbReader.IsDBNull(6) ? null : localDbReader.GetString(6);
                                        shopifySetting.TaxRate = localDbReader.IsDBNull(7) ? null : localDbReader.GetString(7);
                                        shopifySetting.VoucherType = localDbReader.IsDBNull(8) ? null : localDbReader.GetString(8);
                                        shopifySetting.CustomerName = localDbReader.IsDBNull(9) ? null : localDbReader.GetString(9);
                                        shopifySetting.SalesLedger = localDbReader.IsDBNull(10) ? null : localDbReader.GetString(10);
                                        shopifySetting.SGST = localDbReader.IsDBNull(11) ? null : localDbReader.GetString(11);
                                        shopifySetting.CGST = localDbReader.IsDBNull(12) ? null : localDbReader.GetString(12);
                                        shopifySetting.IGST = localDbReader.IsDBNull(13) ? null : localDbReader.GetString(13);
                                        shopifySetting.CreatedBy = localDbReader.IsDBNull(14) ? null : localDbReader.GetString(14);
                                        DateTime createdDate;
                                        // CreatedDate is fetched as text and parsed. If parsing
                                        // fails, createdDate keeps DateTime.MinValue and the
                                        // setting is still added with that date.
                                        DateTime.TryParse(localDbReader.GetString(15), out createdDate);
                                        shopifySetting.CreatedDate = createdDate;
                                    }
                                    ShopifySettingsList.Add(shopifySetting);
                                }
                            }
                        }
                    }
                }

                return ShopifySettingsList;
            }
            catch (Exception ex)
            {

                _logger.Error("Exception while getting Shopify settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all GST ledger rows as a list, which is empty when none are stored. The reads
        /// follow the same NULL and date rules as the main settings.
        /// </summary>
        public List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings()
        {
            try
            {
                List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettingsList = new List<ShopifyGstLedgerSettings>();

                // Creates the GST table first, so a read before any save returns an empty list.
                CreateShopifyB2CGstLedgerSettingsTable();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        localDbCmd.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM ShopifyB2CGstLedgerSettings";
                        using (var localDbReader = localDbCmd.ExecuteReader())
                        {
                            if (localDbReader.HasRows)
                            {
                                while (localDbReader.Read())
                                {
                                    ShopifyGstLedgerSettings shopifyGstLedgerSetting = new ShopifyGstLedgerSettings();
                                    {
                                        shopifyGstLedgerSetting.TaxRate = localDbReader.IsDBNull(0) ? null : localDbReader.GetString(0);
                                        shopifyGstLedgerSetting.SGST = localDbReader.IsDBNull(1) ? null : localDbReader.GetString(1);
                                        shopifyGstLedgerSetting.CGST = localDbReader.IsDBNull(2) ? null : localDbReader.GetString(2);
                                        shopifyGstLedgerSetting.IGST = localDbReader.IsDBNull(3) ? null : localDbReader.GetString(3);
                                        shopifyGstLedgerSetting.CreatedBy = localDbReader.IsDBNull(4) ? null : localDbReader.GetString(4);
                                        DateTime createdDate;
                                        DateTime.TryParse(localDbReader.GetString(5), out createdDate);
                                        shopifyGstLedgerSetting.CreatedDate = createdDate;
                                    }
                                    ShopifyGstLedgerSettingsList.Add(shopifyGstLedgerSetting);
                                }
                            }
                        }
                    }
                }

                return ShopifyGstLedgerSettingsList;
            }
            catch (Exception ex)
            {

                _logger.Error("Exception while getting Shopify gst ledger settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates both tables if needed, then empties both on one connection with two separate
        /// DELETE statements. If the second DELETE fails, the first has already taken effect.
        /// </summary>
        public void DeleteShopifyB2CSettings()
        {
            try
            {
                CreateShopifyB2CSettingsTable();
                CreateShopifyB2CGstLedgerSettingsTable();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        // Settings rows are removed first and GST ledger rows second. This follows
                        // the same order the save path uses.
                        localDbCmd.CommandText = "DELETE FROM ShopifyB2CSettings";
                        localDbCmd.ExecuteNonQuery();
                        localDbCmd.CommandText = "DELETE FROM ShopifyB2CGstLedgerSettings";
                        localDbCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {

                _logger.Error("Exception while deleting Shopify setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The bare throw passes the original exception on to the caller after logging it.
                throw;
            }
        }
    }
}
