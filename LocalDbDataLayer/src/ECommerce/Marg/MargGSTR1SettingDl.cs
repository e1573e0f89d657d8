/*
 * Saves, loads and clears two kinds of per-company settings rows in one SQLite file. One table
 * holds general settings rows, and the other holds rows keyed by a tax rate text with three ledger
 * names each. The constructor only fixes the connection string, and every method opens and
 * disposes its own connection. The private create-table helpers run before every read, write or
 * delete, so a fresh file works whatever the first call is. The public add method writes the
 * general rows first and the tax-rate rows second, each on its own connection and outside any
 * transaction, so a failure in the second step leaves the first step's rows stored.
 */
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    /// <summary>
    /// Keeps only the connection string between calls, so an instance can be reused; each of the
    /// two tables is read, written and created through its own pair of private and public methods.
    /// </summary>
    public class MargGSTR1SettingDl : IMargGSTR1SettingDl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The local database connection string
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MargGSTR1SettingDl"/> class.
        /// </summary>
        public MargGSTR1SettingDl(Guid companyId)
        {
            // Databases live under the current user's roaming application-data folder, in the same
            // company subfolder layout the other local stores use.
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // One folder per company Guid keeps different companies' settings in separate files.
            string localDbFolder = Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(localDbFolder))
            {
                Directory.CreateDirectory(localDbFolder);
            }

            // This file name is distinct, so both tables here sit in a database of their own, next
            // to other stores' files in the same company folder.
            var localDbPath = Path.Combine(localDbFolder, "MargGSTR1Setting.db");
            // FailIfMissing=false lets the first Open create the file; Pooling=false makes every
            // Dispose release it at once.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Creates the marg gstr1 settings table.
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CreateMargGSTR1SettingsTable()
        {
            // Each create helper runs on its own connection, which is opened and closed before the
            // calling method opens the next one, so two connections are never held at once.
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // SQLite has no true boolean type, so the BOOLEAN columns hold the bool
                        // values as integers 0 or 1, which GetBoolean later turns back into bools;
                        // the State column stores the entity's StateName property.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1Settings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IncludeExemptedRecords BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while creating Marg b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // A bare throw keeps the original exception and stack trace, so the public caller
                // sees the real SQLite error.
                throw;
            }
        }

        /// <summary>
        /// Creates the marg gstr1 gst ledger settings table.
        /// </summary>
        /// <exception cref="Exception"></exception>
        private void CreateMargGSTR1GstLedgerSettingsTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // No key or unique constraint, so saving the same tax rate twice stores
                        // two rows; DeleteMargGSTR1Settings is the only way shown to remove rows.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1GstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while creating Marg b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds the marg gstr1 settings.
        /// </summary>
        /// <param name="margSettings">The marg GSTR1 settings.</param>
        /// <param name="userName">Name of the user.</param>
        /// <exception cref="Exception"></exception>
        private void AddMargGSTR1Settings(List<MargGSTR1Settings> margSettings, string userName)
        {
            try
            {
                // The table must exist before the INSERTs run, since the insert connection itself
                // creates nothing.
                CreateMargGSTR1SettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // A null or empty list creates the table but inserts no rows.
                        if (margSettings != null)
                        {
                            foreach (var setting in margSettings)
                            {
                                // The SQL has 16 placeholders and 16 parameters are added below;
                                // SQLite binds them by name, so the order of the Add calls and the
                                // gaps in the variable numbering do not matter.
                                cmd.CommandText = @"INSERT INTO MargGSTR1Settings(IsCommonCustomer, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IncludeExemptedRecords, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Clearing drops the previous row's parameters so each INSERT sees
                                // exactly one value per name.
                                cmd.Parameters.Clear();

                                SQLiteParameter sqlParameter_1 = cmd.CreateParameter();
                                sqlParameter_1.ParameterName = "@IsCommonCustomer";
                                sqlParameter_1.Value = setting.IsCommonCustomer;
                                cmd.Parameters.Add(sqlParameter_1);

                                SQLiteParameter sqlParameter_2 = cmd.CreateParameter();
                                sqlParameter_2.ParameterName = "@IsAccountingWithInventory";
                                sqlParameter_2.Value = setting.IsAccountingWithInventory;
                                cmd.Parameters.Add(sqlParameter_2);

                                SQLiteParameter sqlParameter_3 = cmd.CreateParameter();
                                sqlParameter_3.ParameterName = "@IncludeExemptedRecords";
                                sqlParameter_3.Value = setting.IncludeExemptedRecords;
                                cmd.Parameters.Add(sqlParameter_3);

                                SQLiteParameter sqlParameter_5 = cmd.CreateParameter();
                                sqlParameter_5.ParameterName = "@IsCommonSalesLedger";
                                sqlParameter_5.Value = setting.IsCommonSalesLedger;
                                cmd.Parameters.Add(sqlParameter_5);

                                SQLiteParameter sqlParameter_6 = cmd.CreateParameter();
                                sqlParameter_6.ParameterName = "@IsCommonGstLedger";
                                sqlParameter_6.Value = setting.IsCommonGstLedger;
                                cmd.Parameters.Add(sqlParameter_6);

                                SQLiteParameter sqlParameter_7 = cmd.CreateParameter();
                                sqlParameter_7.ParameterName = "@ShippingExpenseLedgerName";
                                sqlParameter_7.Value = setting.ShippingExpenseLedgerName;
                                cmd.Parameters.Add(sqlParameter_7);

                                SQLiteParameter sqlParameter_8 = cmd.CreateParameter();
                                sqlParameter_8.ParameterName = "@State";
                                // The entity property StateName is written to the column named
                                // State, and GetMargGSTR1Settings reads it back into StateName.
                                sqlParameter_8.Value = setting.StateName;
                                cmd.Parameters.Add(sqlParameter_8);

                                SQLiteParameter sqlParameter_9 = cmd.CreateParameter();
                                sqlParameter_9.ParameterName = "@TaxRate";
                                sqlParameter_9.Value = setting.TaxRate;
                                cmd.Parameters.Add(sqlParameter_9);

                                SQLiteParameter sqlParameter_10 = cmd.CreateParameter();
                                sqlParameter_10.ParameterName = "@VoucherType";
                                sqlParameter_10.Value = setting.VoucherType;
                                cmd.Parameters.Add(sqlParameter_10);

                                SQLiteParameter sqlParameter_15 = cmd.CreateParameter();
                                sqlParameter_15.ParameterName = "@CustomerName";
                                sqlParameter_15.Value = setting.CustomerName;
                                cmd.Parameters.Add(sqlParameter_15);

                                SQLiteParameter sqlParameter_21 = cmd.CreateParameter();
                                sqlParameter_21.ParameterName = "@SalesLedger";
                                sqlParameter_21.Value = setting.SalesLedger;
                                cmd.Parameters.Add(sqlParameter_21);

                                SQLiteParameter sqlParameter_22 = cmd.CreateParameter();
                                sqlParameter_22.ParameterName = "@SGST";
                                sqlParameter_22.Value = setting.SGST;
                                cmd.Parameters.Add(sqlParameter_22);

                                SQLiteParameter sqlParameter_23 = cmd.CreateParameter();
                                sqlParameter_23.ParameterName = "@CGST";
                                sqlParameter_23.Value = setting.CGST;
                                cmd.Parameters.Add(sqlParameter_23);

                                SQLiteParameter sqlParameter_24 = cmd.CreateParameter();
                                sqlParameter_24.ParameterName = "@IGST";
                                sqlParameter_24.Value = setting.IGST;
                                cmd.Parameters.Add(sqlParameter_24);

                                SQLiteParameter sqlParameter_25 = cmd.CreateParameter();
                                sqlParameter_25.ParameterName = "@CreatedBy";
                                sqlParameter_25.Value = userName;
                                cmd.Parameters.Add(sqlParameter_25);

                                SQLiteParameter sqlParameter_26 = cmd.CreateParameter();
                                sqlParameter_26.ParameterName = "@CreatedDate";
                                // Local time taken per row, so rows saved in one call can carry
                                // slightly different CreatedDate values.
                                sqlParameter_26.Value = DateTime.Now;
                                cmd.Parameters.Add(sqlParameter_26);

                                // Each row commits on its own; a failure partway leaves the
                                // earlier rows in the table and jumps to the catch below.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Marg b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds the marg gstr1 gst ledger settings.
        /// </summary>
        /// <param name="margGstLedgerSettings">The marg GST ledger settings.</param>
        /// <param name="userName">Name of the user.</param>
        /// <exception cref="Exception"></exception>
        private void AddMargGSTR1GstLedgerSettings(List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // The tax-rate table is created here, just before its own inserts, rather than by
                // the public add method.
                CreateMargGSTR1GstLedgerSettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // A null or empty list leaves the table created but empty.
                        if (margGstLedgerSettings != null)
                        {
                            foreach (var setting in margGstLedgerSettings)
                            {
                                // The command text is set inside the loop so the same command
                                // object serves every row, with parameters cleared on the next
                                // line.
                                cmd.CommandText = @"INSERT INTO MargGSTR1GstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter sqlParameter_11 = cmd.CreateParameter();
                                sqlParameter_11.ParameterName = "@TaxRate";
                                sqlParameter_11.Value = setting.TaxRate;
                                cmd.Parameters.Add(sqlParameter_11);

                                SQLiteParameter sqlParameter_12 = cmd.CreateParameter();
                                sqlParameter_12.ParameterName = "@SGST";
                                sqlParameter_12.Value = setting.SGST;
                                cmd.Parameters.Add(sqlParameter_12);

                                SQLiteParameter sqlParameter_13 = cmd.CreateParameter();
                                sqlParameter_13.ParameterName = "@CGST";
                                sqlParameter_13.Value = setting.CGST;
                                cmd.Parameters.Add(sqlParameter_13);

                                SQLiteParameter sqlParameter_14 = cmd.CreateParameter();
                                sqlParameter_14.ParameterName = "@IGST";
                                sqlParameter_14.Value = setting.IGST;
                                cmd.Parameters.Add(sqlParameter_14);

                                SQLiteParameter sqlParameter_35 = cmd.CreateParameter();
                                sqlParameter_35.ParameterName = "@CreatedBy";
                                sqlParameter_35.Value = userName;
                                cmd.Parameters.Add(sqlParameter_35);

                                SQLiteParameter sqlParameter_36 = cmd.CreateParameter();
                                sqlParameter_36.ParameterName = "@CreatedDate";
                                sqlParameter_36.Value = DateTime.Now;
                                cmd.Parameters.Add(sqlParameter_36);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Marg b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds the marg gstr1 settings.
        /// </summary>
        /// <param name="margSettings">The marg GSTR1 settings.</param>
        /// <param name="margGstLedgerSettings">The marg GST ledger settings.</param>
        /// <param name="userName">Name of the user.</param>
        /// <exception cref="Exception"></exception>
        public void AddMargGSTR1Settings(List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            // Both lists are stored in two steps, each on its own connection; if the second step
            // throws, the rows from the first step remain, and the error is logged once in the
            // private method and again here before it is rethrown.
            try
            {
                // With two arguments, overload resolution picks the private method that writes the
                // general settings table, not this public method.
                AddMargGSTR1Settings(margSettings, userName);

                // Runs only if the first step did not throw.
                AddMargGSTR1GstLedgerSettings(margGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Marg setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the marg gstr1 settings.
        /// </summary>
        /// <returns>List<MargGSTR1Settings></returns>
        /// <exception cref="Exception"></exception>
        public List<MargGSTR1Settings> GetMargGSTR1Settings()
        {
            try
            {
                List<MargGSTR1Settings> margSettings = new List<MargGSTR1Settings>();

                // Makes a read on a fresh file return an empty list instead of failing with a
                // missing-table error.
                CreateMargGSTR1SettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // The State column is sorted as text in descending order, so "B" comes
                        // before "A", and NULL states sort last because SQLite ranks NULL lowest.
                        cmd.CommandText = @"SELECT IsCommonCustomer, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR1Settings ORDER BY State DESC";

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {

                            // When there are no rows, the empty list is returned, never null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    MargGSTR1Settings setting = new MargGSTR1Settings();
                                    // Columns 0 to 4 are read back as booleans from the stored 0
                                    // or 1 values, while the text columns below go through an
                                    // IsDBNull check.
                                    setting.IsCommonCustomer = reader.GetBoolean(0);
                                    setting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    setting.IncludeExemptedRecords = reader.GetBoolean(2);
                                    setting.IsCommonSalesLedger = reader.GetBoolean(3);
                                    setting.IsCommonGstLedger = reader.GetBoolean(4);
                                    setting.ShippingExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    // Column 6 is the State column, which is loaded into StateName
                                    // to match how it was written.
                                    setting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    setting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    setting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    setting.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    setting.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    setting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    setting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    setting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    setting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    // The stored date is read as a string and parsed; if parsing
                                    // fails, createdDate stays DateTime.MinValue and the row is
                                    // still returned.
                                    DateTime.TryParse(reader.GetString(15), out var createdDate);
                                    setting.CreatedDate = createdDate;

                                    margSettings.Add(setting);
                                }
                            }
                        }
                    }
                }
                return margSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Marg settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the marg gstr1 gst ledger settings.
        /// </summary>
        /// <returns>List<MargGstLedgerSettings></returns>
        /// <exception cref="Exception"></exception>
        public List<MargGstLedgerSettings> GetMargGSTR1GstLedgerSettings()
        {
            try
            {
                List<MargGstLedgerSettings> margGstLedgerSettings = new List<MargGstLedgerSettings>();

                // Ensures the tax-rate table exists, so the SELECT below cannot fail on a fresh
                // file.
                CreateMargGSTR1GstLedgerSettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // TaxRate is TEXT, so the sort compares characters, not numbers: "0",
                        // "12", "18", "28", "5" is the resulting order.
                        cmd.CommandText = @"SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR1GstLedgerSettings ORDER BY TaxRate";

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {

                            // An empty table yields an empty list rather than null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    MargGstLedgerSettings setting = new MargGstLedgerSettings();
                                    setting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    setting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    setting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    setting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    setting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // Same parsing rule as the other read: an unreadable date
                                    // becomes DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(5), out var createdDate);
                                    setting.CreatedDate = createdDate;

                                    margGstLedgerSettings.Add(setting);
                                }
                            }
                        }
                    }
                }
                return margGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Marg gst ledger settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the marg gstr1 settings.
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void DeleteMargGSTR1Settings()
        {
            try
            {
                // Both tables are created first so that both DELETE statements succeed even on a
                // brand-new file.
                CreateMargGSTR1SettingsTable();
                CreateMargGSTR1GstLedgerSettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // Clears every row of both tables on one connection without a transaction;
                        // if the second DELETE fails, the first table has already been emptied.
                        cmd.CommandText = @"DELETE FROM MargGSTR1Settings";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = @"DELETE FROM MargGSTR1GstLedgerSettings";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Marg setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // The exception is rethrown after logging, so the caller still learns of the
                // failure.
                throw;
            }
        }
    }
}
