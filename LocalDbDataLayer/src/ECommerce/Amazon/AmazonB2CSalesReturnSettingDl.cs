/*
 * Stores a company's Amazon B2C sales-return settings in two SQLite tables that share one
 * per-company file. One table holds setting rows with four flags, ledger names and tax fields; the
 * other holds rows that pair a TaxRate with SGST, CGST and IGST values. The constructor only
 * prepares the folder and connection string. Two private methods create each table if it is
 * absent, and each public read, add or delete calls the ones it needs before opening its own
 * unpooled connection, so calls work on a fresh file in any order. Add writes the settings rows,
 * then the GST rows; delete empties both tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data.SQLite;
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Amazon;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonB2CSalesReturnSettingDl : IAmazonB2CSalesReturnSettingDl
    {
        /// <summary>
        /// Logger named after the declaring class, which GetCurrentMethod resolves to from this
        /// field initializer.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled by the constructor; each method opens and disposes its own connection with it.
        /// </summary>
        String localDbConnectionString = String.Empty;

        /// <summary>
        /// Only directories are created here. The database file is made by SQLite on the first
        /// Open, because the connection string sets FailIfMissing=false.
        /// </summary>
        public AmazonB2CSalesReturnSettingDl(Guid companyId)
        {
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // The shared Tally folder is ensured first, then the company's own subfolder inside
            // it.
            if (!Directory.Exists(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // A separate subfolder per companyId, named by the Guid's hyphenated text, keeps each
            // company's settings in its own file.
            var companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            var localDbPath = Path.Combine(companyFolderPath, "AmazonSalesReturnSettingB2C.db");
            // Quoting the path keeps spaces in it intact. Pooling=false means the file is released
            // as each connection is disposed, and BinaryGUID=False keeps GUIDs as text.
            localDbConnectionString = String.Format("Data Source=\"" + localDbPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Opens and disposes a connection just to run the CREATE. Callers then open a second
        /// connection for their real work, so the table already exists by then.
        /// </summary>
        private void CreateAmazonB2CSalesReturnSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region creating AmazonB2CSalesReturnSettings table

                        // GetAmazonB2CSalesReturnSettings reads by position in its own SELECT
                        // list, not by this order, but both list the same sixteen columns.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS AmazonB2CSalesReturnSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazonSalesReturn B2C settings table. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the second table, used by the GST ledger add, read and delete methods.
        /// </summary>
        private void CreateAmazonB2CSalesReturnGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region creating AmazonB2CSalesReturnGstLedgerSettings table

                        command.CommandText = @"CREATE TABLE IF NOT EXISTS AmazonB2CSalesReturnGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazonSalesReturn B2C settings table. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Private overload taking only the settings list; the public three-argument method reaches
        /// it by argument count. It appends rows and never replaces existing ones.
        /// </summary>
        private void AddAmazonB2CSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings, string userName)
        {
            try
            {
                // Runs on its own connection before the one below opens, so the INSERT always
                // finds the table.
                CreateAmazonB2CSalesReturnSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region insert amazonSalesReturn settings

                        // A null or empty list writes nothing, though the table has already been
                        // created.
                        if (amazonSalesReturnSettings != null)
                        {
                            foreach (AmazonSettings setting in amazonSalesReturnSettings)
                            {
                                // Sixteen parameters, one per column. Of the values taken from the
                                // entity, only @State comes from a property with a different name,
                                // StateName; CreatedBy and CreatedDate come from the argument and
                                // the clock.
                                command.CommandText = @"INSERT INTO AmazonB2CSalesReturnSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The command is reused for every row, so the parameters bound for
                                // the previous row must be removed first.
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@IsCommonCustomer";
                                parameter.Value = setting.IsCommonCustomer;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@IsAccountingWithInventory";
                                parameter.Value = setting.IsAccountingWithInventory;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@IsCommonSalesLedger";
                                parameter.Value = setting.IsCommonSalesLedger;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@IsCommonGstLedger";
                                parameter.Value = setting.IsCommonGstLedger;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@ShippingExpenseLedgerName";
                                parameter.Value = setting.ShippingExpenseLedgerName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@GiftWrapExpenseLedgerName";
                                parameter.Value = setting.GiftWrapExpenseLedgerName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@State";
                                parameter.Value = setting.StateName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@TaxRate";
                                parameter.Value = setting.TaxRate;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@VoucherType";
                                parameter.Value = setting.VoucherType;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CustomerName";
                                parameter.Value = setting.CustomerName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@SalesLedger";
                                parameter.Value = setting.SalesLedger;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@SGST";
                                parameter.Value = setting.SGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CGST";
                                parameter.Value = setting.CGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@IGST";
                                parameter.Value = setting.IGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedBy";
                                parameter.Value = userName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedDate";
                                // DateTime.Now is read once per row, so rows from a single call
                                // can carry slightly different local timestamps.
                                parameter.Value = DateTime.Now;
                                command.Parameters.Add(parameter);
                                // Each INSERT commits on its own; if a later row fails, rows
                                // already written stay in the table.
                                command.ExecuteNonQuery();
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn B2C settings. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the tax-rate rows into the second table the same way the settings insert fills
        /// the first: six parameters per row, appended, never replacing.
        /// </summary>
        private void AddAmazonB2CSalesReturnGstLedgerSettings(List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // Ensures the GST ledger table on a separate connection before inserting into it.
                CreateAmazonB2CSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region insert amazonSalesReturn Gst Ledger settings

                        // A null or empty list writes nothing here.
                        if (AmazonGstLedgerSettings != null)
                        {
                            foreach (var setting in AmazonGstLedgerSettings)
                            {
                                command.CommandText = @"INSERT INTO AmazonB2CSalesReturnGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Clearing is needed because the same command and parameter
                                // collection serve every row.
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@TaxRate";
                                parameter.Value = setting.TaxRate;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@SGST";
                                parameter.Value = setting.SGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CGST";
                                parameter.Value = setting.CGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@IGST";
                                parameter.Value = setting.IGST;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedBy";
                                parameter.Value = userName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedDate";
                                parameter.Value = DateTime.Now;
                                command.Parameters.Add(parameter);
                                command.ExecuteNonQuery();
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn B2C settings. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Public entry point. It writes the settings first, then the GST ledger rows, each on its
        /// own connection with no shared transaction, so if the second step throws, the settings
        /// rows are already saved. A failure is logged by the inner method and again here before
        /// reaching the caller. Neither table is emptied first, so replacing saved settings means
        /// calling DeleteAmazonB2CSalesReturnSettings before this.
        /// </summary>
        public void AddAmazonB2CSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                AddAmazonB2CSalesReturnSettings(amazonSalesReturnSettings, userName);
                AddAmazonB2CSalesReturnGstLedgerSettings(AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn setting B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every settings row, in SQLite's order since there is no ORDER BY. An empty table
        /// yields an empty list, never null.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2CSalesReturnSettings()
        {
            try
            {
                List<AmazonSettings> amazonSalesReturnSettings = new List<AmazonSettings>();
                // Ensures the table on its own connection so a read on a fresh file returns empty
                // instead of failing.
                CreateAmazonB2CSalesReturnSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region SQL query for AmazonB2CSalesReturnSettings

                        // Reader positions 0 to 15 below follow this SELECT list; adding or moving
                        // a column here shifts every index after it.
                        command.CommandText = @"SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2CSalesReturnSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonSettings setting = new AmazonSettings();
                                    // The four flags are read with GetBoolean and have no NULL
                                    // check, unlike the text columns that follow.
                                    setting.IsCommonCustomer = reader.GetBoolean(0);
                                    setting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    setting.IsCommonSalesLedger = reader.GetBoolean(2);
                                    setting.IsCommonGstLedger = reader.GetBoolean(3);
                                    // A NULL string column is read as null.
                                    setting.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    setting.GiftWrapExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    setting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    setting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    setting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    setting.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    setting.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    setting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    setting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    setting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    setting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    DateTime lastAttempt;
                                    // CreatedDate is parsed from its text form; a value that does
                                    // not parse leaves DateTime.MinValue rather than stopping the
                                    // read.
                                    DateTime.TryParse(reader.GetString(15), out lastAttempt);
                                    setting.CreatedDate = lastAttempt;
                                    amazonSalesReturnSettings.Add(setting);
                                }
                            }
                        }

                        #endregion
                    }
                }

                return amazonSalesReturnSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn settings B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                // Logged, then rethrown with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns every GST ledger row; an empty table gives an empty list. Positions 0 to 5
        /// follow the SELECT below.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> AmazonB2CSalesReturnGstLedgerSettings = new List<AmazonGstLedgerSettings>();
                // Creating the table first lets a read on a fresh file return an empty list.
                CreateAmazonB2CSalesReturnGstLedgerSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region SQL query for AmazonB2CSalesReturnGstLedgerSettings

                        command.CommandText = @"SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2CSalesReturnGstLedgerSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonGstLedgerSettings setting = new AmazonGstLedgerSettings();
                                    setting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    setting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    setting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    setting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    setting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    DateTime lastAttempt;
                                    // An unparsable date leaves DateTime.MinValue, as in the
                                    // settings read.
                                    DateTime.TryParse(reader.GetString(5), out lastAttempt);
                                    setting.CreatedDate = lastAttempt;
                                    AmazonB2CSalesReturnGstLedgerSettings.Add(setting);
                                }
                            }
                        }

                        #endregion
                    }
                }

                return AmazonB2CSalesReturnGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn gst ledger settings B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables for this company without dropping them. Both are created first so
        /// neither DELETE can fail on a missing table in a fresh file.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnSettings()
        {
            try
            {
                CreateAmazonB2CSalesReturnSettingsTable();
                CreateAmazonB2CSalesReturnGstLedgerSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = @"DELETE FROM AmazonB2CSalesReturnSettings";
                        command.ExecuteNonQuery();
                        // The two DELETEs share one connection but no transaction, so if this one
                        // fails the settings table has already been emptied.
                        command.CommandText = @"DELETE FROM AmazonB2CSalesReturnGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn setting B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
