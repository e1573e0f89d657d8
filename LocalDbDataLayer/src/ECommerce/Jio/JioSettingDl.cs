/*
 * Stores one company's Jio settings in a local SQLite file with two tables. JioSettings holds
 * entries made of four flags and ledger, state, tax-rate, voucher and customer names.
 * JioGstLedgerSettings holds a tax rate with its SGST, CGST and IGST names. Every method opens its
 * own short-lived connection, and the private Create methods, which run CREATE TABLE IF NOT
 * EXISTS, are called before each write, read or delete so the file can be new. The public
 * AddJioSettings fills both tables in turn through two private helpers, the Get methods read each
 * table back in a fixed order, and DeleteJioSettings empties both tables; errors are logged and
 * rethrown.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SQLite;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioSettingDl : IJioSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and used by every method to open a fresh connection. Both
        /// tables live in the one file it points to.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Builds ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\JioSettingFile.db and
        /// creates any missing folders, so each companyId has separate settings. No table is
        /// touched here; the Create methods do that later.
        /// </summary>
        public JioSettingDl(Guid companyId)
        {
            var applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            var companyIdFolderPath = Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyIdFolderPath))
            {
                Directory.CreateDirectory(companyIdFolderPath);
            }

            var sqlitePath = Path.Combine(companyIdFolderPath, "JioSettingFile.db");
            // FailIfMissing=false lets the first Open create the file. Pooling=false makes each
            // disposed connection release the file at once, which matters because every method
            // here opens and closes several connections in a row.
            localDbConnectionString = String.Format("Data Source=\"" + sqlitePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Opens a connection only to make sure the JioSettings table exists. After the first
        /// successful call, later calls have no effect because of IF NOT EXISTS.
        /// </summary>
        private void CreateJioSettingsTable()
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Under SQLite's type rules, the BOOLEAN columns get numeric affinity and
                        // the TEXT columns store text. The table has no key, so identical entries
                        // are all kept.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Jio b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as CreateJioSettingsTable, but for the second table in the same file.
        /// </summary>
        private void CreateJioGstLedgerSettingsTable()
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // TaxRate is declared TEXT, so rates are stored and compared as text. This
                        // decides the sort order used by GetJioGstLedgerSettings.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Jio b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A private helper chosen by the two-argument call in the public AddJioSettings. It
        /// appends one JioSettings row per entry and keeps whatever rows are already there.
        /// </summary>
        private void AddJioSettings(List<JioSettings> JioSettings, string userName)
        {
            try
            {
                // Runs on its own connection and finishes before the insert connection below is
                // opened, so the table exists before the first INSERT.
                CreateJioSettingsTable();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // A null list inserts nothing, but the table has already been created
                        // above.
                        if (JioSettings != null)
                        {
                            // The command object is reused for every row, and Parameters is
                            // cleared on each pass, so it holds one parameter with each name.
                            foreach (var FlipkartSetting in JioSettings)
                            {
                                // Each insert commits on its own, with no transaction. If the
                                // fourth entry fails, the first three remain in the table and the
                                // exception goes to the catch below.
                                sqliteCommand.CommandText = "INSERT INTO JioSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();

                                var sqliteParamIsCommonCustomer = sqliteCommand.CreateParameter();
                                sqliteParamIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                sqliteParamIsCommonCustomer.Value = FlipkartSetting.IsCommonCustomer;
                                sqliteCommand.Parameters.Add(sqliteParamIsCommonCustomer);

                                var sqliteParamIsAccountingWithInventory = sqliteCommand.CreateParameter();
                                sqliteParamIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                sqliteParamIsAccountingWithInventory.Value = FlipkartSetting.IsAccountingWithInventory;
                                sqliteCommand.Parameters.Add(sqliteParamIsAccountingWithInventory);

                                var sqliteParamIsCommonSalesLedger = sqliteCommand.CreateParameter();
                                sqliteParamIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                sqliteParamIsCommonSalesLedger.Value = FlipkartSetting.IsCommonSalesLedger;
                                sqliteCommand.Parameters.Add(sqliteParamIsCommonSalesLedger);

                                var sqliteParamIsCommonGstLedger = sqliteCommand.CreateParameter();
                                sqliteParamIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                sqliteParamIsCommonGstLedger.Value = FlipkartSetting.IsCommonGstLedger;
                                sqliteCommand.Parameters.Add(sqliteParamIsCommonGstLedger);

                                var sqliteParamShippingExpenseLedgerName = sqliteCommand.CreateParameter();
                                sqliteParamShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                sqliteParamShippingExpenseLedgerName.Value = FlipkartSetting.ShippingExpenseLedgerName;
                                sqliteCommand.Parameters.Add(sqliteParamShippingExpenseLedgerName);

                                var sqliteParamState = sqliteCommand.CreateParameter();
                                sqliteParamState.ParameterName = "@State";
                                // The entity's StateName property is written to the column named
                                // State, which is the column GetJioSettings sorts by.
                                sqliteParamState.Value = FlipkartSetting.StateName;
                                sqliteCommand.Parameters.Add(sqliteParamState);

                                var sqliteParamTaxRate = sqliteCommand.CreateParameter();
                                sqliteParamTaxRate.ParameterName = "@TaxRate";
                                sqliteParamTaxRate.Value = FlipkartSetting.TaxRate;
                                sqliteCommand.Parameters.Add(sqliteParamTaxRate);

                                var sqliteParamVoucherType = sqliteCommand.CreateParameter();
                                sqliteParamVoucherType.ParameterName = "@VoucherType";
                                sqliteParamVoucherType.Value = FlipkartSetting.VoucherType;
                                sqliteCommand.Parameters.Add(sqliteParamVoucherType);

                                var sqliteParamCustomerName = sqliteCommand.CreateParameter();
                                sqliteParamCustomerName.ParameterName = "@CustomerName";
                                sqliteParamCustomerName.Value = FlipkartSetting.CustomerName;
                                sqliteCommand.Parameters.Add(sqliteParamCustomerName);

                                var sqliteParamSalesLedger = sqliteCommand.CreateParameter();
                                sqliteParamSalesLedger.ParameterName = "@SalesLedger";
                                sqliteParamSalesLedger.Value = FlipkartSetting.SalesLedger;
                                sqliteCommand.Parameters.Add(sqliteParamSalesLedger);

                                var sqliteParamSGST = sqliteCommand.CreateParameter();
                                sqliteParamSGST.ParameterName = "@SGST";
                                sqliteParamSGST.Value = FlipkartSetting.SGST;
                                sqliteCommand.Parameters.Add(sqliteParamSGST);

                                var sqliteParamCGST = sqliteCommand.CreateParameter();
                                sqliteParamCGST.ParameterName = "@CGST";
                                sqliteParamCGST.Value = FlipkartSetting.CGST;
                                sqliteCommand.Parameters.Add(sqliteParamCGST);

                                var sqliteParamIGST = sqliteCommand.CreateParameter();
                                sqliteParamIGST.ParameterName = "@IGST";
                                sqliteParamIGST.Value = FlipkartSetting.IGST;
                                sqliteCommand.Parameters.Add(sqliteParamIGST);

                                var sqliteParamCreatedBy = sqliteCommand.CreateParameter();
                                sqliteParamCreatedBy.ParameterName = "@CreatedBy";
                                sqliteParamCreatedBy.Value = userName;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedBy);

                                var sqliteParamCreatedDate = sqliteCommand.CreateParameter();
                                sqliteParamCreatedDate.ParameterName = "@CreatedDate";
                                // Local time taken per row, so entries written by one call can
                                // differ slightly.
                                sqliteParamCreatedDate.Value = DateTime.Now;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedDate);

                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged once here, and then logged again by the public
                // AddJioSettings when the rethrown exception reaches it.
                _logger.Error("Exception while adding Jio b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends one JioGstLedgerSettings row per entry, following the same create-then-insert
        /// steps as the JioSettings helper.
        /// </summary>
        private void AddJioGstLedgerSettings(List<JioGstLedgerSettings> JioGstLedgerSettings, string userName)
        {
            try
            {
                // Ensures the GST ledger table exists on its own connection before inserting.
                CreateJioGstLedgerSettingsTable();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // A null list inserts nothing and is not treated as an error.
                        if (JioGstLedgerSettings != null)
                        {
                            foreach (var gstLedgerSetting in JioGstLedgerSettings)
                            {
                                // There is no unique constraint on TaxRate, so two entries with
                                // the same rate are both stored and both returned by
                                // GetJioGstLedgerSettings.
                                sqliteCommand.CommandText = "INSERT INTO JioGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();

                                var sqliteParamTaxRate = sqliteCommand.CreateParameter();
                                sqliteParamTaxRate.ParameterName = "@TaxRate";
                                sqliteParamTaxRate.Value = gstLedgerSetting.TaxRate;
                                sqliteCommand.Parameters.Add(sqliteParamTaxRate);

                                var sqliteParamSGST = sqliteCommand.CreateParameter();
                                sqliteParamSGST.ParameterName = "@SGST";
                                sqliteParamSGST.Value = gstLedgerSetting.SGST;
                                sqliteCommand.Parameters.Add(sqliteParamSGST);

                                var sqliteParamCGST = sqliteCommand.CreateParameter();
                                sqliteParamCGST.ParameterName = "@CGST";
                                sqliteParamCGST.Value = gstLedgerSetting.CGST;
                                sqliteCommand.Parameters.Add(sqliteParamCGST);

                                var sqliteParamIGST = sqliteCommand.CreateParameter();
                                sqliteParamIGST.ParameterName = "@IGST";
                                sqliteParamIGST.Value = gstLedgerSetting.IGST;
                                sqliteCommand.Parameters.Add(sqliteParamIGST);

                                var sqliteParamCreatedBy = sqliteCommand.CreateParameter();
                                sqliteParamCreatedBy.ParameterName = "@CreatedBy";
                                sqliteParamCreatedBy.Value = userName;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedBy);

                                var sqliteParamCreatedDate = sqliteCommand.CreateParameter();
                                sqliteParamCreatedDate.ParameterName = "@CreatedDate";
                                sqliteParamCreatedDate.Value = DateTime.Now;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedDate);

                                // Each row commits separately, so a failure partway leaves the
                                // earlier GST rows in place.
                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The public entry point. It writes the settings list first and the GST ledger list
        /// second, each on its own connections, with no transaction shared between them. Neither
        /// table is cleared first, so a full replace needs DeleteJioSettings before this call.
        /// </summary>
        public void AddJioSettings(List<JioSettings> JioSettings, List<JioGstLedgerSettings> JioGstLedgerSettings, string userName)
        {
            try
            {
                AddJioSettings(JioSettings, userName);
                // Runs only if the first step succeeded. If this step throws, the JioSettings rows
                // just added stay stored while the GST table is left partly filled or untouched.
                AddJioGstLedgerSettings(JioGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioSettings> GetJioSettings()
        {
            try
            {
                // Returned unchanged when the table is empty, so callers get an empty list, never
                // null.
                var flipkartSettingList = new List<JioSettings>();
                // Creating the table first makes a read on a fresh file return an empty list
                // instead of a missing-table error.
                CreateJioSettingsTable();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // State is text sorted descending with SQLite's default binary comparison,
                        // and NULL sorts lowest, so it comes last. For example, "Delhi", "Tamil
                        // Nadu" and NULL come back as "Tamil Nadu", "Delhi", NULL. Because
                        // lowercase letters compare above uppercase ones, "delhi" would come
                        // before "Tamil Nadu".
                        sqliteCommand.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM JioSettings ORDER BY State DESC";
                        using (var sqliteDataReader = sqliteCommand.ExecuteReader())
                        {
                            if (sqliteDataReader.HasRows)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    var jioSettings = new JioSettings();
                                    // Columns are read by position, so these indexes must follow
                                    // the SELECT list order. Adding or moving a column in the
                                    // query means renumbering every read below it.
                                    jioSettings.IsCommonCustomer = sqliteDataReader.GetBoolean(0);
                                    jioSettings.IsAccountingWithInventory = sqliteDataReader.GetBoolean(1);
                                    jioSettings.IsCommonSalesLedger = sqliteDataReader.GetBoolean(2);
                                    jioSettings.IsCommonGstLedger = sqliteDataReader.GetBoolean(3);
                                    // A text property saved as null, null user name included, is read
                                    // back as null.
                                    jioSettings.ShippingExpenseLedgerName = sqliteDataReader.IsDBNull(4) ? null : sqliteDataReader.GetString(4);
                                    jioSettings.StateName = sqliteDataReader.IsDBNull(5) ? null : sqliteDataReader.GetString(5);
                                    jioSettings.TaxRate = sqliteDataReader.IsDBNull(6) ? null : sqliteDataReader.GetString(6);
                                    jioSettings.VoucherType = sqliteDataReader.IsDBNull(7) ? null : sqliteDataReader.GetString(7);
                                    jioSettings.CustomerName = sqliteDataReader.IsDBNull(8) ? null : sqliteDataReader.GetString(8);
                                    jioSettings.SalesLedger = sqliteDataReader.IsDBNull(9) ? null : sqliteDataReader.GetString(9);
                                    jioSettings.SGST = sqliteDataReader.IsDBNull(10) ? null : sqliteDataReader.GetString(10);
                                    jioSettings.CGST = sqliteDataReader.IsDBNull(11) ? null : sqliteDataReader.GetString(11);
                                    jioSettings.IGST = sqliteDataReader.IsDBNull(12) ? null : sqliteDataReader.GetString(12);
                                    jioSettings.CreatedBy = sqliteDataReader.IsDBNull(13) ? null : sqliteDataReader.GetString(13);
                                    DateTime CreatedDate;
                                    // If the stored date text does not parse, TryParse leaves
                                    // CreatedDate as DateTime.MinValue and the entry is still
                                    // added.
                                    DateTime.TryParse(sqliteDataReader.GetString(14), out CreatedDate);
                                    jioSettings.CreatedDate = CreatedDate;

                                    flipkartSettingList.Add(jioSettings);
                                }
                            }
                        }
                    }
                }
                return flipkartSettingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<JioGstLedgerSettings> GetJioGstLedgerSettings()
        {
            try
            {
                // Returned as an empty list when no GST rows exist.
                var flipkartGstLedgerSettingList = new List<JioGstLedgerSettings>();
                // Ensures the GST table exists, so a read before any write returns an empty list.
                CreateJioGstLedgerSettingsTable();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // TaxRate is TEXT, so this sort is by text, not by number. For example,
                        // rates 5, 12, 18 and 28 come back as "12", "18", "28", "5".
                        sqliteCommand.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM JioGstLedgerSettings ORDER BY TaxRate";
                        using (var sqliteDataReader = sqliteCommand.ExecuteReader())
                        {
                            if (sqliteDataReader.HasRows)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    var jioGstLedgerSettings = new JioGstLedgerSettings();
                                    // Positions follow the SELECT list order: TaxRate, SGST, CGST,
                                    // IGST, CreatedBy, CreatedDate.
                                    jioGstLedgerSettings.TaxRate = sqliteDataReader.IsDBNull(0) ? null : sqliteDataReader.GetString(0);
                                    // A NULL text column is read as null.
                                    jioGstLedgerSettings.SGST = sqliteDataReader.IsDBNull(1) ? null : sqliteDataReader.GetString(1);
                                    jioGstLedgerSettings.CGST = sqliteDataReader.IsDBNull(2) ? null : sqliteDataReader.GetString(2);
                                    jioGstLedgerSettings.IGST = sqliteDataReader.IsDBNull(3) ? null : sqliteDataReader.GetString(3);
                                    jioGstLedgerSettings.CreatedBy = sqliteDataReader.IsDBNull(4) ? null : sqliteDataReader.GetString(4);
                                    DateTime CreatedDate;
                                    // Unparseable date text gives DateTime.MinValue rather than an
                                    // exception.
                                    DateTime.TryParse(sqliteDataReader.GetString(5), out CreatedDate);
                                    jioGstLedgerSettings.CreatedDate = CreatedDate;

                                    flipkartGstLedgerSettingList.Add(jioGstLedgerSettings);
                                }
                            }
                        }
                    }
                }
                return flipkartGstLedgerSettingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears both tables in this company's file, leaving the tables themselves in place for
        /// later adds.
        /// </summary>
        public void DeleteJioSettings()
        {
            try
            {
                // Both tables are created first so neither DELETE fails with a missing-table error
                // on a file that has never been written.
                CreateJioSettingsTable();
                CreateJioGstLedgerSettingsTable();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // The two deletes run without a transaction. If the second one fails,
                        // JioSettings is already empty while the GST rows remain.
                        sqliteCommand.CommandText = "DELETE FROM JioSettings";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = "DELETE FROM JioGstLedgerSettings";
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
