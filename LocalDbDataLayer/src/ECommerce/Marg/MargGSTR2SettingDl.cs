/*
 * Keeps two groups of Marg GSTR2 settings in a SQLite file per company: general setting rows and
 * GST ledger rows keyed by TaxRate. The constructor works out the file path once and stores the
 * connection string, which every other method uses. Each public method first runs CREATE TABLE IF
 * NOT EXISTS for the tables it touches, so callers need no setup step. Each method then opens its
 * own short-lived connection. The public add method writes both lists; the two getters read each
 * table back; the delete method empties both tables.
 */
using BusinessEntity.ECommerce.Marg;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    /// <summary>
    /// Has no state other than the logger and the connection string, so two instances built with
    /// the same company id use the same database file.
    /// </summary>
    public class MargGSTR2SettingDl : LocalDbDataLayer.Interface.ECommerce.Marg.IMargGSTR2SettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor and never changed. Every connection in this class is opened
        /// from this string.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// Builds the path
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\MargGSTR2Setting.db and
        /// creates any folders that are missing. The database file itself is not created here; it
        /// appears on the first Open because of FailIfMissing=false.
        /// </summary>
        public MargGSTR2SettingDl(Guid companyId)
        {
            var appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            // Convert.ToString of a Guid gives the standard hyphenated form, so each company gets
            // its own folder and database file.
            var localDbDirectoryPath = Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally", Convert.ToString(companyId));
            if (!Directory.Exists(localDbDirectoryPath))
            {
                Directory.CreateDirectory(localDbDirectoryPath);
            }

            var localDbFilePath = Path.Combine(localDbDirectoryPath, "MargGSTR2Setting.db");
            // The file path is wrapped in double quotes so that a path with spaces parses as one
            // Data Source. Pooling=false means each using block really closes the file when it
            // ends. BinaryGUID=False makes any Guid values stored as text.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbFilePath + @"""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Creates the table only if it does not exist. Every method that reads, writes or deletes
        /// the general settings calls this first, so a brand-new database file never fails with "no
        /// such table".
        /// </summary>
        private void CreateMargGSTR2SettingsTable()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        // The five flag columns are BOOLEAN and every other setting is TEXT,
                        // including TaxRate and the three tax ledger names. The columns must stay
                        // in step with the INSERT and SELECT statements below, which refer to them
                        // by name and by position.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2Settings(IsCommonSupplier BOOLEAN, IsAccountingWithInventory BOOLEAN, IncludeExemptedRecords BOOLEAN, IsCommonPurchaseLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, SupplierName TEXT, PurchaseLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with throw;, which keeps the original
                // stack trace for the caller.
                _logger.Error("Exception while creating Marg b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same lazy pattern as CreateMargGSTR2SettingsTable, but for the TaxRate-to-ledger table.
        /// The GST ledger add, read and delete paths all rely on it.
        /// </summary>
        private void CreateMargGSTR2GstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        // This table has no key or unique constraint, so rows with the same
                        // TaxRate can exist side by side.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2GstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Marg b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends one row per item and never removes existing rows. Calling it twice with the same
        /// list doubles the rows unless DeleteMargGSTR2Settings runs in between. If the list is
        /// null, nothing is inserted, but the table is still created.
        /// </summary>
        private void AddMargGSTR2Settings(List<MargGSTR2Settings> margSettings, string userName)
        {
            try
            {
                // Must run before the connection below is opened, so that the INSERT finds the
                // table on a fresh database.
                CreateMargGSTR2SettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        if (margSettings != null)
                        {
                            foreach (var setting in margSettings)
                            {
                                // Each row is sent as its own statement with its own
                                // ExecuteNonQuery, with no surrounding transaction. Rows written
                                // before a failure stay in the table.
                                cmd.CommandText = "INSERT INTO MargGSTR2Settings(IsCommonSupplier, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, SupplierName, PurchaseLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonSupplier, @IsAccountingWithInventory, @IncludeExemptedRecords, @IsCommonPurchaseLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @SupplierName, @PurchaseLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // One command object is reused for every row, so its parameters
                                // are cleared here. Without this, each row would add a second set
                                // of parameters with the same names.
                                cmd.Parameters.Clear();

                                var param = cmd.CreateParameter();
                                param.ParameterName = "@IsCommonSupplier";
                                param.Value = setting.IsCommonSupplier;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IsAccountingWithInventory";
                                param.Value = setting.IsAccountingWithInventory;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IncludeExemptedRecords";
                                param.Value = setting.IncludeExemptedRecords;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IsCommonPurchaseLedger";
                                param.Value = setting.IsCommonPurchaseLedger;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IsCommonGstLedger";
                                param.Value = setting.IsCommonGstLedger;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@ShippingExpenseLedgerName";
                                param.Value = setting.ShippingExpenseLedgerName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@State";
                                // The entity property StateName is stored in the column named
                                // State. The reader maps column 6 back to StateName.
                                param.Value = setting.StateName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@TaxRate";
                                param.Value = setting.TaxRate;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@VoucherType";
                                param.Value = setting.VoucherType;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@SupplierName";
                                param.Value = setting.SupplierName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@PurchaseLedger";
                                param.Value = setting.PurchaseLedger;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@SGST";
                                param.Value = setting.SGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CGST";
                                param.Value = setting.CGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IGST";
                                param.Value = setting.IGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                // Every row in one call gets the same CreatedBy value, the
                                // userName passed in.
                                param.Value = userName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                // DateTime.Now is read separately for each row, so rows in one
                                // batch can differ slightly in time. The value is local time, not
                                // UTC.
                                param.Value = DateTime.Now;
                                cmd.Parameters.Add(param);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Marg b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Mirrors the private AddMargGSTR2Settings for the ledger table. It appends one row per
        /// item, skips a null list after creating the table, and stamps each row with userName and
        /// the local time.
        /// </summary>
        private void AddMargGSTR2GstLedgerSettings(List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                CreateMargGSTR2GstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        if (margGstLedgerSettings != null)
                        {
                            foreach (var ledgerSetting in margGstLedgerSettings)
                            {
                                // The SQL text is the same on every pass; only the parameters
                                // cleared on the next line change between rows.
                                cmd.CommandText = "INSERT INTO MargGSTR2GstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                var param = cmd.CreateParameter();
                                param.ParameterName = "@TaxRate";
                                param.Value = ledgerSetting.TaxRate;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@SGST";
                                param.Value = ledgerSetting.SGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CGST";
                                param.Value = ledgerSetting.CGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@IGST";
                                param.Value = ledgerSetting.IGST;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                param.Value = userName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                param.Value = DateTime.Now;
                                cmd.Parameters.Add(param);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Marg b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the general settings first and the GST ledger settings second, each over its own
        /// connection. If the second write throws, the general rows are already stored. A failure
        /// is logged twice, once by the inner method and once here, before it reaches the caller.
        /// </summary>
        public void AddMargGSTR2Settings(List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                AddMargGSTR2Settings(margSettings, userName);
                AddMargGSTR2GstLedgerSettings(margGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Marg setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored general setting row and never returns null; an empty table gives an
        /// empty list. The table is created first, so reading a new database does not throw.
        /// </summary>
        public List<MargGSTR2Settings> GetMargGSTR2Settings()
        {
            try
            {
                List<MargGSTR2Settings> margSettings = new List<MargGSTR2Settings>();
                CreateMargGSTR2SettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        // ORDER BY State DESC sorts by text, so state names come back in reverse
                        // alphabetical order. The reader below reads columns by position, so this
                        // column order must match the indexes 0 to 15.
                        cmd.CommandText = "SELECT IsCommonSupplier, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, SupplierName, PurchaseLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR2Settings ORDER BY State DESC";

                        using (SQLiteDataReader sqLiteDataReader = cmd.ExecuteReader())
                        {
                            // When the table is empty, HasRows is false and the list stays empty.
                            if (sqLiteDataReader.HasRows)
                            {
                                while (sqLiteDataReader.Read())
                                {
                                    var margSetting = new MargGSTR2Settings();
                                    // Columns 0 to 4 are read with GetBoolean, matching the
                                    // BOOLEAN flags written by the insert.
                                    margSetting.IsCommonSupplier = sqLiteDataReader.GetBoolean(0);
                                    margSetting.IsAccountingWithInventory = sqLiteDataReader.GetBoolean(1);
                                    margSetting.IncludeExemptedRecords = sqLiteDataReader.GetBoolean(2);
                                    margSetting.IsCommonPurchaseLedger = sqLiteDataReader.GetBoolean(3);
                                    margSetting.IsCommonGstLedger = sqLiteDataReader.GetBoolean(4);
                                    // Each TEXT column is checked with IsDBNull, so a NULL in the
                                    // database becomes a null string rather than an exception.
                                    margSetting.ShippingExpenseLedgerName = sqLiteDataReader.IsDBNull(5) ? null : sqLiteDataReader.GetString(5);
                                    margSetting.StateName = sqLiteDataReader.IsDBNull(6) ? null : sqLiteDataReader.GetString(6);
                                    margSetting.TaxRate = sqLiteDataReader.IsDBNull(7) ? null : sqLiteDataReader.GetString(7);
                                    margSetting.VoucherType = sqLiteDataReader.IsDBNull(8) ? null : sqLiteDataReader.GetString(8);
                                    margSetting.SupplierName = sqLiteDataReader.IsDBNull(9) ? null : sqLiteDataReader.GetString(9);
                                    margSetting.PurchaseLedger = sqLiteDataReader.IsDBNull(10) ? null : sqLiteDataReader.GetString(10);
                                    margSetting.SGST = sqLiteDataReader.IsDBNull(11) ? null : sqLiteDataReader.GetString(11);
                                    margSetting.CGST = sqLiteDataReader.IsDBNull(12) ? null : sqLiteDataReader.GetString(12);
                                    margSetting.IGST = sqLiteDataReader.IsDBNull(13) ? null : sqLiteDataReader.GetString(13);
                                    margSetting.CreatedBy = sqLiteDataReader.IsDBNull(14) ? null : sqLiteDataReader.GetString(14);
                                    DateTime ledgerDate;
                                    // CreatedDate is read as a string and parsed. If TryParse
                                    // fails, ledgerDate keeps its default value,
                                    // DateTime.MinValue, and no error is raised.
                                    DateTime.TryParse(sqLiteDataReader.GetString(15), out ledgerDate);
                                    margSetting.CreatedDate = ledgerDate;
                                    margSettings.Add(margSetting);
                                }
                            }
                        }
                    }
                }
                return margSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Marg settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored GST ledger row, or an empty list if there are none. Like the other
        /// getter, it creates the table first so a fresh database reads cleanly.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2GstLedgerSettings()
        {
            try
            {
                List<MargGstLedgerSettings> margGstLedgerSettings = new List<MargGstLedgerSettings>();
                CreateMargGSTR2GstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        // TaxRate is a TEXT column, so the sort is by characters, not by number.
                        // For example, "12", "18" and "5" come back in that order because '1'
                        // sorts before '5'.
                        cmd.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR2GstLedgerSettings ORDER BY TaxRate";

                        using (SQLiteDataReader sqLiteDataReader = cmd.ExecuteReader())
                        {
                            if (sqLiteDataReader.HasRows)
                            {
                                while (sqLiteDataReader.Read())
                                {
                                    var margGstLedgerSetting = new MargGstLedgerSettings();
                                    margGstLedgerSetting.TaxRate = sqLiteDataReader.IsDBNull(0) ? null : sqLiteDataReader.GetString(0);
                                    margGstLedgerSetting.SGST = sqLiteDataReader.IsDBNull(1) ? null : sqLiteDataReader.GetString(1);
                                    margGstLedgerSetting.CGST = sqLiteDataReader.IsDBNull(2) ? null : sqLiteDataReader.GetString(2);
                                    margGstLedgerSetting.IGST = sqLiteDataReader.IsDBNull(3) ? null : sqLiteDataReader.GetString(3);
                                    margGstLedgerSetting.CreatedBy = sqLiteDataReader.IsDBNull(4) ? null : sqLiteDataReader.GetString(4);
                                    DateTime ledgerDate;
                                    // Same parsing as in GetMargGSTR2Settings: an unparseable date
                                    // becomes DateTime.MinValue.
                                    DateTime.TryParse(sqLiteDataReader.GetString(5), out ledgerDate);
                                    margGstLedgerSetting.CreatedDate = ledgerDate;
                                    margGstLedgerSettings.Add(margGstLedgerSetting);
                                }
                            }
                        }
                    }
                }
                return margGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Marg gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes all rows from both tables but keeps the tables themselves. It is the only way in
        /// this class to replace stored settings instead of appending to them.
        /// </summary>
        public void DeleteMargGSTR2Settings()
        {
            try
            {
                // Both tables are created first so that the DELETE statements below cannot fail
                // with "no such table" on a new database.
                CreateMargGSTR2SettingsTable();
                CreateMargGSTR2GstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (var cmd = con.CreateCommand())
                    {
                        // The two deletes are separate statements with no transaction. If the
                        // second one fails, the general settings are already gone while the ledger
                        // rows remain.
                        cmd.CommandText = "DELETE FROM MargGSTR2Settings";

                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "DELETE FROM MargGSTR2GstLedgerSettings";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Marg setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
