/*
 * Saves and loads one company's sales-with-inventory-with-batch template settings in a SQLite file
 * kept under the user's application data folder. The constructor works out that company's folder
 * and file and builds the connection string, which every later call uses to open its own
 * short-lived connection. There are two tables, the main settings rows and the per-tax-rate
 * SGST/CGST/IGST ledger rows, and each method runs CREATE TABLE IF NOT EXISTS before touching
 * them, so no setup call or call order is needed on a fresh file. Saving appends rows, deleting
 * empties both tables, and the two getters return ordered lists; any error is logged and rethrown.
 */
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Utility;

namespace LocalDbDataLayer.SalesWithInventoryWithBatchTemplate
{
    /// <summary>
    /// Each instance is tied to the one company whose id was passed to the constructor; two
    /// instances for different ids read and write separate database files.
    /// </summary>
    public class SalesWithInventoryWithBatchTemplateSettingDl : Interface.SalesWithInventoryWithBatchTemplate.ISalesWithInventoryWithBatchTemplateSettingDl
    {
        /// <summary>
        /// The logger is named after this class through reflection, so its messages can be filtered
        /// by class name in the log4net configuration.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once in the constructor and only read after that; each method builds a new
        /// SQLiteConnection from it rather than keeping one open.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Only creates folders and builds the connection string; the database file itself is not
        /// touched here and appears on the first open.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateSettingDl(Guid companyId)
        {
            var applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); //path of Application Data folder
            // The shared Tally folder is created first, then the company's own subfolder beneath
            // it, so the path in dbFilePath always has an existing parent folder.
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally"))) // checking existence of LocalDb folder
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally")); // creating LocalDb folder if not exist
            }

            // The company id in its default Guid text form becomes the folder name, which keeps
            // each company's settings in a separate file.
            var companyFolderPath = Path.Combine(new string[] { applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString() });
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            // The file name is fixed, so repeated construction for the same company always points
            // at the same database.
            var dbFilePath = Path.Combine(companyFolderPath, "SalesWithInventoryWithBatchTemplateSetting.db");
            // FailIfMissing=false lets SQLite create the file when it is opened for the first
            // time. Pooling=false means every using block really opens and closes the file, so
            // nothing stays locked between calls. BinaryGUID=False makes the provider store Guid
            // values as text.
            localDbConnectionString = string.Format("Data Source=\"" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;"); ;
        }

        /// <summary>
        /// Idempotent: IF NOT EXISTS makes repeat calls do nothing, which is why every reader and
        /// writer below can call it before its own work. It never changes an existing table, so a
        /// column added to this statement would not reach files that already hold the table.
        /// </summary>
        private void CreateSalesWithInventoryWithBatchTemplateSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // Column names differ from the entity's property names in places:
                        // IsCommonSalesWithInventoryWithBatchLedger holds IsCommonSalesLedger,
                        // State holds StateName and SalesWithInventoryWithBatchLedger holds
                        // SalesLedger. The INSERT and SELECT below keep that mapping, so a rename
                        // has to be made in all three statements.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchTemplateSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesWithInventoryWithBatchLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, CessLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesWithInventoryWithBatchLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging, so callers still see the failure. When
                // this runs inside an add, delete or get, that method's catch logs it again.
                _logger.Error("Exception while creating SalesWithInventoryWithBatch template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same idempotent pattern as the main settings table, for the per-tax-rate ledger rows; it
        /// opens its own connection as well.
        /// </summary>
        private void CreateSalesWithInventoryWithBatchTemplateGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // Each row links one tax rate to its SGST, CGST and IGST ledger names plus
                        // who saved it and when. Nothing here enforces unique tax rates, so saving
                        // the same rate twice stores two rows.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchTemplateGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating SalesWithInventoryWithBatch Template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Inserts one row per list item over a single connection and one reused command. A null
        /// list inserts nothing and raises no error, but the table is still created.
        /// </summary>
        private void AddSalesWithInventoryWithBatchTemplateSettings(List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettingsList, string userName)
        {
            try
            {
                // Runs before the connection below is opened, so the INSERT never hits a missing
                // table on a new file.
                CreateSalesWithInventoryWithBatchTemplateSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // There is no transaction, so SQLite commits each INSERT on its own; if
                        // the third item of five fails, the first two stay stored and the error is
                        // rethrown.
                        if (SalesWithInventoryWithBatchTemplateSettingsList != null)
                            foreach (var SalesWithInventoryWithBatchTemplateSettings in SalesWithInventoryWithBatchTemplateSettingsList)
                            {
                                // Parameters are named and bound instead of pasted into the SQL,
                                // so quotes or other odd characters in ledger or customer names
                                // are stored as plain text.
                                sqlCommand.CommandText = "INSERT INTO SalesWithInventoryWithBatchTemplateSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesWithInventoryWithBatchLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName, State, TaxRate, VoucherType, CustomerName, SalesWithInventoryWithBatchLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesWithInventoryWithBatchLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @CessLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesWithInventoryWithBatchLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The command object is reused for every item, so the previous
                                // item's parameters must be cleared; without this the collection
                                // would keep growing with duplicate names.
                                sqlCommand.Parameters.Clear();
                                var param1 = sqlCommand.CreateParameter();
                                param1.ParameterName = "@IsCommonCustomer";
                                param1.Value = SalesWithInventoryWithBatchTemplateSettings.IsCommonCustomer;
                                sqlCommand.Parameters.Add(param1);
                                var param2 = sqlCommand.CreateParameter();
                                param2.ParameterName = "@IsAccountingWithInventory";
                                param2.Value = SalesWithInventoryWithBatchTemplateSettings.IsAccountingWithInventory;
                                sqlCommand.Parameters.Add(param2);
                                var param3 = sqlCommand.CreateParameter();
                                param3.ParameterName = "@IsCommonSalesWithInventoryWithBatchLedger";
                                // The entity's IsCommonSalesLedger property goes into the
                                // IsCommonSalesWithInventoryWithBatchLedger column.
                                param3.Value = SalesWithInventoryWithBatchTemplateSettings.IsCommonSalesLedger;
                                sqlCommand.Parameters.Add(param3);
                                var param4 = sqlCommand.CreateParameter();
                                param4.ParameterName = "@IsCommonGstLedger";
                                param4.Value = SalesWithInventoryWithBatchTemplateSettings.IsCommonGstLedger;
                                sqlCommand.Parameters.Add(param4);
                                var param5 = sqlCommand.CreateParameter();
                                param5.ParameterName = "@ShippingExpenseLedgerName";
                                param5.Value = SalesWithInventoryWithBatchTemplateSettings.ShippingExpenseLedgerName;
                                sqlCommand.Parameters.Add(param5);
                                var param6 = sqlCommand.CreateParameter();
                                param6.ParameterName = "@CessLedgerName";
                                param6.Value = SalesWithInventoryWithBatchTemplateSettings.CessLedgerName;
                                sqlCommand.Parameters.Add(param6);
                                var param7 = sqlCommand.CreateParameter();
                                param7.ParameterName = "@State";
                                // StateName is stored in the column named State, which the getter
                                // also sorts on.
                                param7.Value = SalesWithInventoryWithBatchTemplateSettings.StateName;
                                sqlCommand.Parameters.Add(param7);
                                var param8 = sqlCommand.CreateParameter();
                                param8.ParameterName = "@TaxRate";
                                param8.Value = SalesWithInventoryWithBatchTemplateSettings.TaxRate;
                                sqlCommand.Parameters.Add(param8);
                                var param9 = sqlCommand.CreateParameter();
                                param9.ParameterName = "@VoucherType";
                                param9.Value = SalesWithInventoryWithBatchTemplateSettings.VoucherType;
                                sqlCommand.Parameters.Add(param9);
                                var param10 = sqlCommand.CreateParameter();
                                param10.ParameterName = "@CustomerName";
                                param10.Value = SalesWithInventoryWithBatchTemplateSettings.CustomerName;
                                sqlCommand.Parameters.Add(param10);
                                var param11 = sqlCommand.CreateParameter();
                                param11.ParameterName = "@SalesWithInventoryWithBatchLedger";
                                // SalesLedger is stored in the SalesWithInventoryWithBatchLedger
                                // column.
                                param11.Value = SalesWithInventoryWithBatchTemplateSettings.SalesLedger;
                                sqlCommand.Parameters.Add(param11);
                                var param12 = sqlCommand.CreateParameter();
                                param12.ParameterName = "@SGST";
                                param12.Value = SalesWithInventoryWithBatchTemplateSettings.SGST;
                                sqlCommand.Parameters.Add(param12);
                                var param13 = sqlCommand.CreateParameter();
                                param13.ParameterName = "@CGST";
                                param13.Value = SalesWithInventoryWithBatchTemplateSettings.CGST;
                                sqlCommand.Parameters.Add(param13);
                                var param14 = sqlCommand.CreateParameter();
                                param14.ParameterName = "@IGST";
                                param14.Value = SalesWithInventoryWithBatchTemplateSettings.IGST;
                                sqlCommand.Parameters.Add(param14);
                                var param15 = sqlCommand.CreateParameter();
                                param15.ParameterName = "@CreatedBy";
                                param15.Value = userName;
                                sqlCommand.Parameters.Add(param15);
                                var param16 = sqlCommand.CreateParameter();
                                param16.ParameterName = "@CreatedDate";
                                // Local time, not UTC, and taken per row, so items saved in one
                                // call can have slightly different timestamps.
                                param16.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(param16);
                                // Runs once per item, so n items cost n separate statements and
                                // commits.
                                sqlCommand.ExecuteNonQuery();
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged here and then once more by the public add that calls this method.
                _logger.Error("Exception while adding SalesWithInventoryWithBatch Template b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like the main settings insert: the table is ensured first, each item becomes one
        /// row, a null list adds nothing, and rows written before a failure stay.
        /// </summary>
        private void AddSalesWithInventoryWithBatchTemplateGstLedgerSettings(List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // Ensures this table exists on its own, separate from the main settings table,
                // because the two inserts run one after the other as separate calls.
                CreateSalesWithInventoryWithBatchTemplateGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // A null list skips the loop, so a caller can save main settings with no
                        // ledger rows.
                        if (SalesWithInventoryWithBatchTemplateGstLedgerSettingsList != null)
                            foreach (var SalesWithInventoryWithBatchTemplateGstLedgerSettings in SalesWithInventoryWithBatchTemplateGstLedgerSettingsList)
                            {
                                // Only the tax rate and the three ledger names come from the item;
                                // CreatedBy and CreatedDate come from the call, the same as in the
                                // main insert.
                                sqlCommand.CommandText = "INSERT INTO SalesWithInventoryWithBatchTemplateGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                sqlCommand.Parameters.Clear();
                                var param1 = sqlCommand.CreateParameter();
                                param1.ParameterName = "@TaxRate";
                                param1.Value = SalesWithInventoryWithBatchTemplateGstLedgerSettings.TaxRate;
                                sqlCommand.Parameters.Add(param1);
                                var param2 = sqlCommand.CreateParameter();
                                param2.ParameterName = "@SGST";
                                param2.Value = SalesWithInventoryWithBatchTemplateGstLedgerSettings.SGST;
                                sqlCommand.Parameters.Add(param2);
                                var param3 = sqlCommand.CreateParameter();
                                param3.ParameterName = "@CGST";
                                param3.Value = SalesWithInventoryWithBatchTemplateGstLedgerSettings.CGST;
                                sqlCommand.Parameters.Add(param3);
                                var param4 = sqlCommand.CreateParameter();
                                param4.ParameterName = "@IGST";
                                param4.Value = SalesWithInventoryWithBatchTemplateGstLedgerSettings.IGST;
                                sqlCommand.Parameters.Add(param4);
                                var param5 = sqlCommand.CreateParameter();
                                param5.ParameterName = "@CreatedBy";
                                param5.Value = userName;
                                sqlCommand.Parameters.Add(param5);
                                var param6 = sqlCommand.CreateParameter();
                                param6.ParameterName = "@CreatedDate";
                                // Local time per row, like the main settings insert.
                                param6.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(param6);
                                sqlCommand.ExecuteNonQuery();
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding SalesWithInventoryWithBatchTemplate b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends the main settings first and then the ledger rows, each with the same user name.
        /// If the first step throws, no ledger rows are written; if the second throws, the main
        /// rows already saved stay. Existing rows are never replaced here, only
        /// DeleteSalesWithInventoryWithBatchTemplateSettings clears them, so saving twice without
        /// deleting doubles the stored rows.
        /// </summary>
        public void AddSalesWithInventoryWithBatchTemplateSettings(List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettingsList, List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // Either list may be null; the private add then inserts nothing for it without
                // raising an error.
                AddSalesWithInventoryWithBatchTemplateSettings(SalesWithInventoryWithBatchTemplateSettingsList, userName);
                // Runs only if the main settings insert finished without throwing.
                AddSalesWithInventoryWithBatchTemplateGstLedgerSettings(SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception ex)
            {
                // A failure from either step is logged once in the step and once here, then
                // rethrown.
                _logger.Error("Exception while adding SalesWithInventoryWithBatch Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables but keeps them, so later reads return empty lists instead of
        /// failing.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                // Both tables are created first, so the DELETE statements cannot fail with a
                // missing table on a fresh or empty file.
                CreateSalesWithInventoryWithBatchTemplateSettingsTable();
                CreateSalesWithInventoryWithBatchTemplateGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // No WHERE clause, so every row for this company is removed; the file
                        // holds only this company's data.
                        sqlCommand.CommandText = "DELETE FROM SalesWithInventoryWithBatchTemplateSettings";
                        sqlCommand.ExecuteNonQuery();

                        // Runs as its own statement with no transaction around the pair; if this
                        // one fails, the main settings table has already been emptied.
                        sqlCommand.CommandText = "DELETE FROM SalesWithInventoryWithBatchTemplateGstLedgerSettings";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting SalesWithInventoryWithBatch template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all ledger rows as a new list; the list is empty, never null, when the table has
        /// no rows or was just created.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();
                // Needed before the SELECT, because on a new file the table does not exist yet and
                // the query would fail.
                CreateSalesWithInventoryWithBatchTemplateGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // TaxRate is a TEXT column, so the order is by text, not by number: rates
                        // stored as "5", "12", "18" and "28" come back as "12", "18", "28", "5".
                        sqlCommand.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM SalesWithInventoryWithBatchTemplateGstLedgerSettings ORDER BY TaxRate";
                        using (SQLiteDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            // If there are no rows the list stays empty and is returned as it is.
                            if (sqlDataReader.HasRows)
                            {
                                while (sqlDataReader.Read())
                                {
                                    var SalesWithInventoryWithBatchTemplateGstLedgerSettings = new SalesWithInventoryWithBatchTemplateGstLedgerSettings();
                                    // A row saved with a null text field is read back with null there.
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.TaxRate = sqlDataReader.IsDBNull(0) ? null : sqlDataReader.GetString(0);
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.SGST = sqlDataReader.IsDBNull(1) ? null : sqlDataReader.GetString(1);
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.CGST = sqlDataReader.IsDBNull(2) ? null : sqlDataReader.GetString(2);
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.IGST = sqlDataReader.IsDBNull(3) ? null : sqlDataReader.GetString(3);
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.CreatedBy = sqlDataReader.IsDBNull(4) ? null : sqlDataReader.GetString(4);
                                    // CreatedDate is read as text and parsed. If the text does not
                                    // parse, TryParse leaves createdDate at default(DateTime),
                                    // 0001-01-01, instead of throwing.
                                    DateTime createdDate; DateTime.TryParse(sqlDataReader.GetString(5), out createdDate);
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettings.CreatedDate = createdDate;
                                    SalesWithInventoryWithBatchTemplateGstLedgerSettingsList.Add(SalesWithInventoryWithBatchTemplateGstLedgerSettings);
                                }
                            }
                        }
                    }
                }
                // Returned after the reader and connection are disposed; the list holds plain
                // objects with no link to the database.
                return SalesWithInventoryWithBatchTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatch Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every main settings row into a new list and returns it, empty but never null when
        /// the table has no rows.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettingsList = new List<SalesWithInventoryWithBatchTemplateSettings>();
                CreateSalesWithInventoryWithBatchTemplateSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // ORDER BY State DESC sorts the state names by text from Z to A. SQLite
                        // ranks NULL below any text, so rows with no state come last in this
                        // order.
                        sqlCommand.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesWithInventoryWithBatchLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesWithInventoryWithBatchLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM SalesWithInventoryWithBatchTemplateSettings ORDER BY State DESC";
                        using (SQLiteDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            if (sqlDataReader.HasRows)
                            {
                                while (sqlDataReader.Read())
                                {
                                    var SalesWithInventoryWithBatchTemplateSettings = new SalesWithInventoryWithBatchTemplateSettings();
                                    // The four flag columns are read straight as booleans; only
                                    // the text columns after them go through the IsDBNull check.
                                    SalesWithInventoryWithBatchTemplateSettings.IsCommonCustomer = sqlDataReader.GetBoolean(0);
                                    SalesWithInventoryWithBatchTemplateSettings.IsAccountingWithInventory = sqlDataReader.GetBoolean(1);
                                    // The IsCommonSalesWithInventoryWithBatchLedger column is read
                                    // back into IsCommonSalesLedger, the reverse of the insert
                                    // mapping.
                                    SalesWithInventoryWithBatchTemplateSettings.IsCommonSalesLedger = sqlDataReader.GetBoolean(2);
                                    SalesWithInventoryWithBatchTemplateSettings.IsCommonGstLedger = sqlDataReader.GetBoolean(3);
                                    SalesWithInventoryWithBatchTemplateSettings.ShippingExpenseLedgerName = sqlDataReader.IsDBNull(4) ? null : sqlDataReader.GetString(4);
                                    SalesWithInventoryWithBatchTemplateSettings.CessLedgerName = sqlDataReader.IsDBNull(5) ? null : sqlDataReader.GetString(5);
                                    // The State column fills StateName, and column 10 fills
                                    // SalesLedger, matching the insert.
                                    SalesWithInventoryWithBatchTemplateSettings.StateName = sqlDataReader.IsDBNull(6) ? null : sqlDataReader.GetString(6);
                                    SalesWithInventoryWithBatchTemplateSettings.TaxRate = sqlDataReader.IsDBNull(7) ? null : sqlDataReader.GetString(7);
                                    SalesWithInventoryWithBatchTemplateSettings.VoucherType = sqlDataReader.IsDBNull(8) ? null : sqlDataReader.GetString(8);
                                    SalesWithInventoryWithBatchTemplateSettings.CustomerName = sqlDataReader.IsDBNull(9) ? null : sqlDataReader.GetString(9);
                                    SalesWithInventoryWithBatchTemplateSettings.SalesLedger = sqlDataReader.IsDBNull(10) ? null : sqlDataReader.GetString(10);
                                    SalesWithInventoryWithBatchTemplateSettings.SGST = sqlDataReader.IsDBNull(11) ? null : sqlDataReader.GetString(11);
                                    SalesWithInventoryWithBatchTemplateSettings.CGST = sqlDataReader.IsDBNull(12) ? null : sqlDataReader.GetString(12);
                                    SalesWithInventoryWithBatchTemplateSettings.IGST = sqlDataReader.IsDBNull(13) ? null : sqlDataReader.GetString(13);
                                    SalesWithInventoryWithBatchTemplateSettings.CreatedBy = sqlDataReader.IsDBNull(14) ? null : sqlDataReader.GetString(14);
                                    // Parsed the same way as in the ledger getter: text that fails
                                    // to parse gives default(DateTime) instead of an error.
                                    DateTime createdDate; DateTime.TryParse(sqlDataReader.GetString(15), out createdDate);
                                    SalesWithInventoryWithBatchTemplateSettings.CreatedDate = createdDate;
                                    SalesWithInventoryWithBatchTemplateSettingsList.Add(SalesWithInventoryWithBatchTemplateSettings);
                                }
                            }
                        }
                    }
                }
                // Rows come back in the State order set by the query, not in the order they were
                // inserted.
                return SalesWithInventoryWithBatchTemplateSettingsList;
            }
            catch (Exception ex)
            {
                // As in the other methods, the error is logged with full details from
                // ExceptionUtility and rethrown unchanged to the caller.
                _logger.Error("Exception while getting SalesWithInventoryWithBatch template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
