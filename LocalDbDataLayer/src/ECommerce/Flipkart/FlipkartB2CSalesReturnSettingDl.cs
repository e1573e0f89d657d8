/*
 * Stores and reads one company's Flipkart B2C sales return settings and GST ledger settings in a
 * SQLite file of its own, kept under the user's roaming application data folder. The constructor
 * only works out the file path and connection string. Each read, write and delete first runs a
 * CREATE TABLE IF NOT EXISTS, so any public method can be the first call against a brand new file.
 * Saving appends the rows of two lists to two tables, reading returns every row of one table, and
 * deleting empties both tables. Each method logs a failure and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using Utility;
using log4net;
using System.Reflection;
using System.Data.Common;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// An instance is tied to one company's database file, which is fixed in the constructor. The
    /// connection string is the only state kept between calls, and every method opens and disposes
    /// its own connection.
    /// </summary>
    public class FlipkartB2CSalesReturnSettingDl : IFlipkartB2CSalesReturnSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once by the constructor and read by every method; it never changes after
        /// construction.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Creates the folders but does not touch the database. SQLite creates the file itself on
        /// the first Open because FailIfMissing is false.
        /// </summary>
        public FlipkartB2CSalesReturnSettingDl(Guid companyId)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Directory.CreateDirectory creates any missing parent folders and does nothing if the
            // folder already exists, so repeated constructions are harmless.
            if (!Directory.Exists(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally"));
            }

            // Each company Guid gets its own subfolder, so the data of two companies never shares
            // a file. The Guid's default string form gives the folder name.
            var path = Path.Combine(appData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var localDbFilePath = Path.Combine(path, "FlipkartSalesReturnSettingB2C.db");
            // Pooling=false makes every new SQLiteConnection open the file afresh rather than
            // reuse a cached handle. BinaryGUID=False makes the provider store Guid values as
            // text.
            localDbConnectionString = string.Format($"Data Source=\"{localDbFilePath}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// The column order here matches the ordinals read back in
        /// GetFlipkartB2CSalesReturnSettings. For example, ordinal 4 is State and ordinal 13 is
        /// CreatedDate, so adding or moving a column means changing those indexes as well. The
        /// table has no key, so identical rows can be stored more than once.
        /// </summary>
        private void CreateFlipkartB2CSalesReturnSettingsTable()
        {
            try
            {
                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        // IF NOT EXISTS lets this run before every operation without error. It
                        // does not change a table that already exists, so a change to this column
                        // list does not reach existing files.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2CSalesReturnSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating flipkartSalesReturn b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, and callers still receive the
                // failure after it has been logged here.
                throw;
            }
        }

        /// <summary>
        /// Holds one row per tax rate with its three GST ledger names. It is created and read
        /// separately from the main settings table, and the column order matches the ordinals used
        /// in GetFlipkartB2CSalesReturnGstLedgerSettings.
        /// </summary>
        private void CreateFlipkartB2CSalesReturnGstLedgerSettingsTable()
        {
            try
            {
                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2CSalesReturnGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating flipkartSalesReturn b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Private worker for the public overload. It inserts one row per list entry with a single
        /// reused command. Existing rows stay in place, because clearing them is left to
        /// DeleteFlipkartB2CSalesReturnSettings.
        /// </summary>
        private void AddFlipkartB2CSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, string userName)
        {
            try
            {
                // Runs on its own short-lived connection before the insert connection opens, so
                // the table exists before the first INSERT.
                CreateFlipkartB2CSalesReturnSettingsTable();

                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        // A null or empty list inserts nothing, but the table has still been
                        // created by the call above.
                        if (flipkartSalesReturnSettings != null)
                        {
                            foreach (var flipkartSalesReturnSetting in flipkartSalesReturnSettings)
                            {
                                // The command is reused across iterations, so the previous row's
                                // parameters must be removed. Without this the collection would
                                // hold duplicate names.
                                cmd.Parameters.Clear();
                                cmd.CommandText = "INSERT INTO FlipkartB2CSalesReturnSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";

                                var prmIsCommonCustomer = cmd.CreateParameter();
                                prmIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                prmIsCommonCustomer.Value = flipkartSalesReturnSetting.IsCommonCustomer;
                                cmd.Parameters.Add(prmIsCommonCustomer);

                                var prmIsAccountingWithInventory = cmd.CreateParameter();
                                prmIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                prmIsAccountingWithInventory.Value = flipkartSalesReturnSetting.IsAccountingWithInventory;
                                cmd.Parameters.Add(prmIsAccountingWithInventory);

                                var prmIsCommonSalesLedger = cmd.CreateParameter();
                                prmIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                prmIsCommonSalesLedger.Value = flipkartSalesReturnSetting.IsCommonSalesLedger;
                                cmd.Parameters.Add(prmIsCommonSalesLedger);

                                var prmIsCommonGstLedger = cmd.CreateParameter();
                                prmIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                prmIsCommonGstLedger.Value = flipkartSalesReturnSetting.IsCommonGstLedger;
                                cmd.Parameters.Add(prmIsCommonGstLedger);

                                var prmState = cmd.CreateParameter();
                                prmState.ParameterName = "@State";
                                // The entity's StateName property is written to the State column,
                                // and the read method maps it back.
                                prmState.Value = flipkartSalesReturnSetting.StateName;
                                cmd.Parameters.Add(prmState);

                                var prmTaxRate = cmd.CreateParameter();
                                prmTaxRate.ParameterName = "@TaxRate";
                                prmTaxRate.Value = flipkartSalesReturnSetting.TaxRate;
                                cmd.Parameters.Add(prmTaxRate);

                                var prmVoucherType = cmd.CreateParameter();
                                prmVoucherType.ParameterName = "@VoucherType";
                                prmVoucherType.Value = flipkartSalesReturnSetting.VoucherType;
                                cmd.Parameters.Add(prmVoucherType);

                                var prmCustomerName = cmd.CreateParameter();
                                prmCustomerName.ParameterName = "@CustomerName";
                                prmCustomerName.Value = flipkartSalesReturnSetting.CustomerName;
                                cmd.Parameters.Add(prmCustomerName);

                                var prmSalesLedger = cmd.CreateParameter();
                                prmSalesLedger.ParameterName = "@SalesLedger";
                                prmSalesLedger.Value = flipkartSalesReturnSetting.SalesLedger;
                                cmd.Parameters.Add(prmSalesLedger);

                                var prmSGST = cmd.CreateParameter();
                                prmSGST.ParameterName = "@SGST";
                                prmSGST.Value = flipkartSalesReturnSetting.SGST;
                                cmd.Parameters.Add(prmSGST);

                                var prmCGST = cmd.CreateParameter();
                                prmCGST.ParameterName = "@CGST";
                                prmCGST.Value = flipkartSalesReturnSetting.CGST;
                                cmd.Parameters.Add(prmCGST);

                                var prmIGST = cmd.CreateParameter();
                                prmIGST.ParameterName = "@IGST";
                                prmIGST.Value = flipkartSalesReturnSetting.IGST;
                                cmd.Parameters.Add(prmIGST);

                                var prmCreatedBy = cmd.CreateParameter();
                                prmCreatedBy.ParameterName = "@CreatedBy";
                                // Every row written in one call gets the same user name.
                                prmCreatedBy.Value = userName;
                                cmd.Parameters.Add(prmCreatedBy);

                                var prmCreatedDate = cmd.CreateParameter();
                                prmCreatedDate.ParameterName = "@CreatedDate";
                                // Local time is taken for each row separately, so rows saved in
                                // the same call can carry slightly different timestamps.
                                prmCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(prmCreatedDate);

                                // Each ExecuteNonQuery is its own statement with no enclosing
                                // transaction, so rows are committed one at a time.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as the settings insert, but writes to the GST ledger table with its
        /// six columns.
        /// </summary>
        private void AddFlipkartB2CSalesReturnGstLedgerSettings(List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                // Ensures the GST ledger table exists even when the list is null and nothing gets
                // inserted.
                CreateFlipkartB2CSalesReturnGstLedgerSettingsTable();

                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        if (FlipkartGstLedgerSettings != null)
                        {
                            foreach (var flipkartSalesReturnSetting in FlipkartGstLedgerSettings)
                            {
                                // Clears the parameters left from the previous iteration, because
                                // the command and its text are reused for every entry.
                                cmd.Parameters.Clear();
                                cmd.CommandText = "INSERT INTO FlipkartB2CSalesReturnGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";

                                var prmTaxRate = cmd.CreateParameter();
                                prmTaxRate.ParameterName = "@TaxRate";
                                prmTaxRate.Value = flipkartSalesReturnSetting.TaxRate;
                                cmd.Parameters.Add(prmTaxRate);

                                var prmSGST = cmd.CreateParameter();
                                prmSGST.ParameterName = "@SGST";
                                prmSGST.Value = flipkartSalesReturnSetting.SGST;
                                cmd.Parameters.Add(prmSGST);

                                var prmCGST = cmd.CreateParameter();
                                prmCGST.ParameterName = "@CGST";
                                prmCGST.Value = flipkartSalesReturnSetting.CGST;
                                cmd.Parameters.Add(prmCGST);

                                var prmIGST = cmd.CreateParameter();
                                prmIGST.ParameterName = "@IGST";
                                prmIGST.Value = flipkartSalesReturnSetting.IGST;
                                cmd.Parameters.Add(prmIGST);

                                var prmCreatedBy = cmd.CreateParameter();
                                prmCreatedBy.ParameterName = "@CreatedBy";
                                prmCreatedBy.Value = userName;
                                cmd.Parameters.Add(prmCreatedBy);

                                var prmCreatedDate = cmd.CreateParameter();
                                prmCreatedDate.ParameterName = "@CreatedDate";
                                prmCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(prmCreatedDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Public entry point. It saves the settings list first and then the GST ledger list, each
        /// on its own connection. If the first call throws, the second is never reached. Either
        /// list may be null, and both tables still get created.
        /// </summary>
        public void AddFlipkartB2CSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                AddFlipkartB2CSalesReturnSettings(flipkartSalesReturnSettings, userName);
                // By the time this runs, the settings rows are already stored in their own table.
                AddFlipkartB2CSalesReturnGstLedgerSettings(FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored settings row in the order SQLite yields it, since the query has no
        /// ORDER BY. An empty table gives an empty list, never null.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings()
        {
            try
            {
                var flipkartSalesReturnSettings = new List<FlipkartSettings>();

                // Creating the table first lets a read on a brand new file return an empty list
                // instead of failing on a missing table.
                CreateFlipkartB2CSalesReturnSettingsTable();

                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2CSalesReturnSettings";
                        using (var dr = cmd.ExecuteReader())
                        {
                            // An empty table skips the loop, and the empty list created above is
                            // what gets returned.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    var flipkartSalesReturnSetting = new FlipkartSettings();
                                    // The four flags are read with GetBoolean, which maps the
                                    // stored 0 and 1 to false and true.
                                    flipkartSalesReturnSetting.IsCommonCustomer = dr.GetBoolean(0);
                                    flipkartSalesReturnSetting.IsAccountingWithInventory = dr.GetBoolean(1);
                                    flipkartSalesReturnSetting.IsCommonSalesLedger = dr.GetBoolean(2);
                                    flipkartSalesReturnSetting.IsCommonGstLedger = dr.GetBoolean(3);
                                    // A text column stored as NULL is read as null.
                                    flipkartSalesReturnSetting.StateName = dr.IsDBNull(4) ? null : dr.GetString(4);
                                    flipkartSalesReturnSetting.TaxRate = dr.IsDBNull(5) ? null : dr.GetString(5);
                                    flipkartSalesReturnSetting.VoucherType = dr.IsDBNull(6) ? null : dr.GetString(6);
                                    flipkartSalesReturnSetting.CustomerName = dr.IsDBNull(7) ? null : dr.GetString(7);
                                    flipkartSalesReturnSetting.SalesLedger = dr.IsDBNull(8) ? null : dr.GetString(8);
                                    flipkartSalesReturnSetting.SGST = dr.IsDBNull(9) ? null : dr.GetString(9);
                                    flipkartSalesReturnSetting.CGST = dr.IsDBNull(10) ? null : dr.GetString(10);
                                    flipkartSalesReturnSetting.IGST = dr.IsDBNull(11) ? null : dr.GetString(11);
                                    flipkartSalesReturnSetting.CreatedBy = dr.IsDBNull(12) ? null : dr.GetString(12);
                                    DateTime createdDate;
                                    // CreatedDate is read as text and parsed. If parsing fails,
                                    // TryParse leaves createdDate as DateTime.MinValue and the row
                                    // is still returned rather than rejected.
                                    DateTime.TryParse(dr.GetString(13), out createdDate);
                                    flipkartSalesReturnSetting.CreatedDate = createdDate;

                                    flipkartSalesReturnSettings.Add(flipkartSalesReturnSetting);
                                }
                            }
                        }
                    }
                }

                // The list is built completely inside the using blocks and returned only after the
                // reader and connection have been disposed.
                return flipkartSalesReturnSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every GST ledger row, using the same lazy table creation and empty-list behaviour
        /// as the settings read.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings()
        {
            try
            {
                var FlipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

                // Ensures the table exists so a fresh company file yields an empty list.
                CreateFlipkartB2CSalesReturnGstLedgerSettingsTable();

                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2CSalesReturnGstLedgerSettings";
                        using (var dr = cmd.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    var flipkartSalesReturnSetting = new FlipkartGstLedgerSettings();
                                    // Ordinals 0 to 5 match the column order of the SELECT on the
                                    // line above.
                                    flipkartSalesReturnSetting.TaxRate = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    flipkartSalesReturnSetting.SGST = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    flipkartSalesReturnSetting.CGST = dr.IsDBNull(2) ? null : dr.GetString(2);
                                    flipkartSalesReturnSetting.IGST = dr.IsDBNull(3) ? null : dr.GetString(3);
                                    flipkartSalesReturnSetting.CreatedBy = dr.IsDBNull(4) ? null : dr.GetString(4);
                                    DateTime createdDate;
                                    // An unparsable date leaves DateTime.MinValue in CreatedDate,
                                    // matching the settings read.
                                    DateTime.TryParse(dr.GetString(5), out createdDate);
                                    flipkartSalesReturnSetting.CreatedDate = createdDate;

                                    FlipkartGstLedgerSettings.Add(flipkartSalesReturnSetting);
                                }
                            }
                        }
                    }
                }

                return FlipkartGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables and leaves their structure in place, so a later add can write to
        /// them straight away. With no WHERE clause, every row of this company's file is removed.
        /// </summary>
        public void DeleteFlipkartB2CSalesReturnSettings()
        {
            try
            {
                // Both tables are created first so that the two DELETE statements never fail on a
                // fresh file.
                CreateFlipkartB2CSalesReturnSettingsTable();
                CreateFlipkartB2CSalesReturnGstLedgerSettingsTable();

                using (var db = new SQLiteConnection(localDbConnectionString))
                {
                    db.Open();

                    using (var cmd = db.CreateCommand())
                    {
                        // The same command object runs both statements in sequence. The settings
                        // table is emptied first, and if the second DELETE throws, the first has
                        // already taken effect.
                        cmd.CommandText = "DELETE FROM FlipkartB2CSalesReturnSettings";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "DELETE FROM FlipkartB2CSalesReturnGstLedgerSettings";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
