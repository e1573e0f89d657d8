/*
 * Keeps one company's B2B sales return settings and their GST ledger settings in a SQLite file
 * under the user's application data folder, in a subfolder named after the company id. The
 * constructor only works out the file path and connection string. Every public method runs CREATE
 * TABLE IF NOT EXISTS for the tables it touches, so reads, adds and deletes work on a brand-new
 * file without a separate setup call. Saving goes through the public add method, which inserts the
 * setting rows and then the GST ledger rows, each on its own connection and with no shared
 * transaction. Reads return every stored row, delete empties both tables, and each method logs a
 * failure and rethrows it.
 */
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    /// <summary>
    /// Each instance is bound to one company's database file, fixed when it is constructed.
    /// </summary>
    public class AmazonB2BSalesReturnSettingDl : IAmazonB2BSalesReturnSettingDl
    {
        /// <summary>
        /// The logger is named after the declaring type, so all messages from this class share one
        /// logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built once by the constructor and read by every method, each of which opens and disposes
        /// its own connection from it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Creates the folders the database file needs, because SQLite creates a missing file on
        /// Open but not its directories. The company folder name is companyId.ToString(), the
        /// hyphenated default Guid format.
        /// </summary>
        public AmazonB2BSalesReturnSettingDl(Guid companyId)
        {
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally"));
            }

            // Directory.CreateDirectory creates any missing parents, so this path works even if
            // the shared parent folder is removed between the two checks.
            string localDbCompanyFolder = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(localDbCompanyFolder))
            {
                Directory.CreateDirectory(localDbCompanyFolder);
            }

            // Both tables of this class live in this one file.
            string localDbFilePath = Path.Combine(localDbCompanyFolder, "AmazonSalesReturnSettingB2B.db");

            // Pooling=false makes each Dispose close the file for real, and FailIfMissing=false
            // lets the first Open create an empty database. Version=3 selects the SQLite 3 file
            // format.
            localDbConnectionString =
                string.Format("Data Source=\"" + localDbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Ensures the settings table exists. It is called before each read, insert and delete on
        /// this table, so it must stay idempotent. The table has no key or constraints, so repeated
        /// adds keep duplicate rows.
        /// </summary>
        private void CreateAmazonB2BSalesReturnSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // SQLite treats BOOLEAN and DATETIME only as type affinities. Tax rates
                        // and GST ledger names are kept as TEXT, so TaxRate comes back exactly as
                        // the string that was stored.
                        sqlite_cmd.CommandText =
                            "CREATE TABLE IF NOT EXISTS AmazonB2BSalesReturnSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazonSalesReturn b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the settings table, for rows that map a tax rate to its SGST, CGST and
        /// IGST ledger names.
        /// </summary>
        private void CreateAmazonB2BSalesReturnGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        sqlite_cmd.CommandText =
                            "CREATE TABLE IF NOT EXISTS AmazonB2BSalesReturnGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazonSalesReturn b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends one settings row per list element, after making sure the table exists. A null or
        /// empty list still creates the table but inserts nothing. All rows of one call get the
        /// same userName, but each row takes its own DateTime.Now.
        /// </summary>
        private void AddAmazonB2BSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings, string userName)
        {
            try
            {
                CreateAmazonB2BSalesReturnSettingsTable();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // A null list is treated the same as an empty one rather than failing in
                        // the foreach.
                        if (amazonSalesReturnSettings != null)
                        {
                            foreach (AmazonSettings amazonSalesReturnSetting in amazonSalesReturnSettings)
                            {
                                // The INSERT text is the same on every pass; only the parameter
                                // values depend on the current element.
                                sqlite_cmd.CommandText =
                                    "INSERT INTO AmazonB2BSalesReturnSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";

                                SQLiteParameter isCommonCustomerParameter = sqlite_cmd.CreateParameter();
                                isCommonCustomerParameter.ParameterName = "@IsCommonCustomer";
                                isCommonCustomerParameter.Value = amazonSalesReturnSetting.IsCommonCustomer;
                                sqlite_cmd.Parameters.Add(isCommonCustomerParameter);

                                SQLiteParameter IsAccountingWithInventoryParameter = sqlite_cmd.CreateParameter();
                                IsAccountingWithInventoryParameter.ParameterName = "@IsAccountingWithInventory";
                                IsAccountingWithInventoryParameter.Value = amazonSalesReturnSetting.IsAccountingWithInventory;
                                sqlite_cmd.Parameters.Add(IsAccountingWithInventoryParameter);

                                SQLiteParameter IsCommonSalesLedgerParameter = sqlite_cmd.CreateParameter();
                                IsCommonSalesLedgerParameter.ParameterName = "@IsCommonSalesLedger";
                                IsCommonSalesLedgerParameter.Value = amazonSalesReturnSetting.IsCommonSalesLedger;
                                sqlite_cmd.Parameters.Add(IsCommonSalesLedgerParameter);

                                SQLiteParameter IsCommonGstLedgerParameter = sqlite_cmd.CreateParameter();
                                IsCommonGstLedgerParameter.ParameterName = "@IsCommonGstLedger";
                                IsCommonGstLedgerParameter.Value = amazonSalesReturnSetting.IsCommonGstLedger;
                                sqlite_cmd.Parameters.Add(IsCommonGstLedgerParameter);

                                SQLiteParameter ShippingExpenseLedgerNameParameter = sqlite_cmd.CreateParameter();
                                ShippingExpenseLedgerNameParameter.ParameterName = "@ShippingExpenseLedgerName";
                                ShippingExpenseLedgerNameParameter.Value = amazonSalesReturnSetting.ShippingExpenseLedgerName;
                                sqlite_cmd.Parameters.Add(ShippingExpenseLedgerNameParameter);

                                SQLiteParameter GiftWrapExpenseLedgerNameParameter = sqlite_cmd.CreateParameter();
                                GiftWrapExpenseLedgerNameParameter.ParameterName = "@GiftWrapExpenseLedgerName";
                                GiftWrapExpenseLedgerNameParameter.Value = amazonSalesReturnSetting.GiftWrapExpenseLedgerName;
                                sqlite_cmd.Parameters.Add(GiftWrapExpenseLedgerNameParameter);

                                SQLiteParameter stateParameter = sqlite_cmd.CreateParameter();
                                stateParameter.ParameterName = "@State";
                                // The entity's StateName goes into the State column, and
                                // GetAmazonB2BSalesReturnSettings maps it back the same way.
                                stateParameter.Value = amazonSalesReturnSetting.StateName;
                                sqlite_cmd.Parameters.Add(stateParameter);

                                SQLiteParameter taxRateParameter = sqlite_cmd.CreateParameter();
                                taxRateParameter.ParameterName = "@TaxRate";
                                taxRateParameter.Value = amazonSalesReturnSetting.TaxRate;
                                sqlite_cmd.Parameters.Add(taxRateParameter);

                                SQLiteParameter voucherTypeParameter = sqlite_cmd.CreateParameter();
                                voucherTypeParameter.ParameterName = "@VoucherType";
                                voucherTypeParameter.Value = amazonSalesReturnSetting.VoucherType;
                                sqlite_cmd.Parameters.Add(voucherTypeParameter);

                                SQLiteParameter customerNameParameter = sqlite_cmd.CreateParameter();
                                customerNameParameter.ParameterName = "@CustomerName";
                                customerNameParameter.Value = amazonSalesReturnSetting.CustomerName;
                                sqlite_cmd.Parameters.Add(customerNameParameter);

                                SQLiteParameter salesLedgerParameter = sqlite_cmd.CreateParameter();
                                salesLedgerParameter.ParameterName = "@SalesLedger";
                                salesLedgerParameter.Value = amazonSalesReturnSetting.SalesLedger;
                                sqlite_cmd.Parameters.Add(salesLedgerParameter);

                                SQLiteParameter SGSTParameter = sqlite_cmd.CreateParameter();
                                SGSTParameter.ParameterName = "@SGST";
                                SGSTParameter.Value = amazonSalesReturnSetting.SGST;
                                sqlite_cmd.Parameters.Add(SGSTParameter);

                                SQLiteParameter CGSTParameter = sqlite_cmd.CreateParameter();
                                CGSTParameter.ParameterName = "@CGST";
                                CGSTParameter.Value = amazonSalesReturnSetting.CGST;
                                sqlite_cmd.Parameters.Add(CGSTParameter);

                                SQLiteParameter IGSTParameter = sqlite_cmd.CreateParameter();
                                IGSTParameter.ParameterName = "@IGST";
                                IGSTParameter.Value = amazonSalesReturnSetting.IGST;
                                sqlite_cmd.Parameters.Add(IGSTParameter);

                                SQLiteParameter createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // CreatedBy comes from the caller's userName, not from the entity.
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = sqlite_cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                // Local time is stored, and the read methods parse it back with
                                // DateTime.TryParse.
                                createdDateParameter.Value = DateTime.Now;
                                sqlite_cmd.Parameters.Add(createdDateParameter);

                                // No transaction is opened, so each row is committed on its own;
                                // an exception partway through keeps the rows already inserted and
                                // skips the rest.
                                sqlite_cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends one GST ledger row per element, in the same way as the settings insert: the
        /// table is ensured first, a null list inserts nothing, and each row is committed
        /// separately.
        /// </summary>
        private void AddAmazonB2BSalesReturnGstLedgerSettings(List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                CreateAmazonB2BSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        if (AmazonGstLedgerSettings != null)
                        {
                            foreach (AmazonGstLedgerSettings amazonGstLedgerSetting in AmazonGstLedgerSettings)
                            {
                                // Only the tax rate and the three GST ledger names are stored,
                                // plus who added the row and when.
                                sqlite_cmd.CommandText =
                                    "INSERT INTO AmazonB2BSalesReturnGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";

                                SQLiteParameter taxRateParameter = sqlite_cmd.CreateParameter();
                                taxRateParameter.ParameterName = "@TaxRate";
                                taxRateParameter.Value = amazonGstLedgerSetting.TaxRate;
                                sqlite_cmd.Parameters.Add(taxRateParameter);

                                SQLiteParameter SGSTParameter = sqlite_cmd.CreateParameter();
                                SGSTParameter.ParameterName = "@SGST";
                                SGSTParameter.Value = amazonGstLedgerSetting.SGST;
                                sqlite_cmd.Parameters.Add(SGSTParameter);

                                SQLiteParameter CGSTParameter = sqlite_cmd.CreateParameter();
                                CGSTParameter.ParameterName = "@CGST";
                                CGSTParameter.Value = amazonGstLedgerSetting.CGST;
                                sqlite_cmd.Parameters.Add(CGSTParameter);

                                SQLiteParameter IGSTParameter = sqlite_cmd.CreateParameter();
                                IGSTParameter.ParameterName = "@IGST";
                                IGSTParameter.Value = amazonGstLedgerSetting.IGST;
                                sqlite_cmd.Parameters.Add(IGSTParameter);

                                SQLiteParameter createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = sqlite_cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                createdDateParameter.Value = DateTime.Now;
                                sqlite_cmd.Parameters.Add(createdDateParameter);

                                sqlite_cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves both lists, settings first and GST ledger rows second. If the settings insert
        /// throws, the GST rows are not attempted; if the GST insert throws, the settings rows stay
        /// committed. Existing rows are kept and the new ones are appended, so replacing stored
        /// settings takes a call to DeleteAmazonB2BSalesReturnSettings first.
        /// </summary>
        public void AddAmazonB2BSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // The inner methods already log their own failures, so a failure here is logged
                // twice, once with each message.
                AddAmazonB2BSalesReturnSettings(amazonSalesReturnSettings, userName);

                AddAmazonB2BSalesReturnGstLedgerSettings(AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every row of the settings table as a new list. Ensuring the table first means a
        /// fresh database file returns an empty list instead of a missing-table error.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2BSalesReturnSettings()
        {
            try
            {
                List<AmazonSettings> amazonSalesInvoiceSettings = new List<AmazonSettings>();

                CreateAmazonB2BSalesReturnSettingsTable();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // No ORDER BY is used, so the list comes back in whatever order SQLite
                        // scans the table.
                        sqlite_cmd.CommandText =
                            "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2BSalesReturnSettings";

                        using (SQLiteDataReader reader = sqlite_cmd.ExecuteReader())
                        {
                            // An empty table skips the loop and returns the empty list.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonSettings amazonSalesInvoiceSetting = new AmazonSettings();

                                    // Reads are by ordinal, so they depend on the SELECT column
                                    // order above. A NULL text cell is read as null.
                                    amazonSalesInvoiceSetting.IsCommonCustomer = reader.GetBoolean(0);
                                    // GetBoolean reads the stored value as a bool; the null check
                                    // used for the text columns is not applied to the four flag
                                    // columns.
                                    amazonSalesInvoiceSetting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    amazonSalesInvoiceSetting.IsCommonSalesLedger = reader.GetBoolean(2);
                                    amazonSalesInvoiceSetting.IsCommonGstLedger = reader.GetBoolean(3);
                                    amazonSalesInvoiceSetting.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    amazonSalesInvoiceSetting.GiftWrapExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    amazonSalesInvoiceSetting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    amazonSalesInvoiceSetting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    amazonSalesInvoiceSetting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    amazonSalesInvoiceSetting.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    amazonSalesInvoiceSetting.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    amazonSalesInvoiceSetting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    amazonSalesInvoiceSetting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    amazonSalesInvoiceSetting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    amazonSalesInvoiceSetting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    DateTime createdDate;
                                    // If the text can't be parsed, TryParse leaves createdDate at
                                    // DateTime.MinValue and the row is still returned. Parsing
                                    // uses the current culture.
                                    DateTime.TryParse(reader.GetString(15), out createdDate);
                                    amazonSalesInvoiceSetting.CreatedDate = createdDate;

                                    amazonSalesInvoiceSettings.Add(amazonSalesInvoiceSetting);
                                }
                            }
                        }
                    }
                }

                // The list is new on each call, so callers can change it without touching the
                // stored data.
                return amazonSalesInvoiceSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every GST ledger row as a new list, creating the table first so a fresh file
        /// yields an empty list.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> AmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();

                CreateAmazonB2BSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // Column ordinals 0 to 5 below follow this SELECT order.
                        sqlite_cmd.CommandText =
                            "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2BSalesReturnGstLedgerSettings";

                        using (SQLiteDataReader reader = sqlite_cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonGstLedgerSettings AmazonGstLedgerSetting = new AmazonGstLedgerSettings();

                                    // A NULL text cell is read as null, so a missing ledger name
                                    // reaches the caller as null, not as an empty string.
                                    AmazonGstLedgerSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    AmazonGstLedgerSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    AmazonGstLedgerSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    AmazonGstLedgerSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    AmazonGstLedgerSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    DateTime createdDate;
                                    // An unparsable date leaves CreatedDate at DateTime.MinValue
                                    // instead of failing the read.
                                    DateTime.TryParse(reader.GetString(5), out createdDate);
                                    AmazonGstLedgerSetting.CreatedDate = createdDate;

                                    AmazonGstLedgerSettings.Add(AmazonGstLedgerSetting);
                                }
                            }
                        }
                    }
                }

                return AmazonGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables. Both are ensured first, so the DELETE statements can't fail on a
        /// new file that has no tables yet.
        /// </summary>
        public void DeleteAmazonB2BSalesReturnSettings()
        {
            try
            {
                CreateAmazonB2BSalesReturnSettingsTable();

                CreateAmazonB2BSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // A DELETE with no WHERE clause removes every row; the table itself and
                        // its schema remain.
                        sqlite_cmd.CommandText =
                            "DELETE FROM AmazonB2BSalesReturnSettings";

                        sqlite_cmd.ExecuteNonQuery();

                        // The command object is reused for the second statement. Each DELETE
                        // commits separately, so if this one throws, the settings table has
                        // already been emptied.
                        sqlite_cmd.CommandText =
                            "DELETE FROM AmazonB2BSalesReturnGstLedgerSettings";

                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
