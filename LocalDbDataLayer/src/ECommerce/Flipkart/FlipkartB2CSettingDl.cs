/*
 * Stores one company's Flipkart B2C settings in a per-company SQLite file that holds two tables.
 * One table keeps general settings rows: flags, state, voucher type, customer and ledger names.
 * The other keeps GST ledger rows with SGST, CGST and IGST names per tax rate. The constructor
 * only prepares the folder and the connection string. Two private helpers each open a connection
 * to create one table if it is absent, and every public method calls the relevant helper before
 * opening its own connection. The public add writes the general rows first and the GST ledger rows
 * second, Get returns each table separately, and Delete empties both; since neither table has a
 * key, rows accumulate until Delete clears them.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// Each instance is bound to the company id passed to its constructor and works only on that
    /// company's FlipkartSettingB2C.db file.
    /// </summary>
    public class FlipkartB2CSettingDl : IFlipkartB2CSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and only read afterwards; each method opens a fresh
        /// connection with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// No file is opened here. The database goes in the same
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt; folder that also holds
        /// AmazonSalesReturnFieldMappingB2B.db.
        /// </summary>
        public FlipkartB2CSettingDl(Guid companyId)
        {
            string specialPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Makes sure the shared Tally folder exists before the company's subfolder is created
            // beneath it.
            if (!Directory.Exists(Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string tallyDataPath = Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyDataPath))
            {
                Directory.CreateDirectory(tallyDataPath);
            }
            string localConnectionPath = Path.Combine(tallyDataPath, "FlipkartSettingB2C.db");
            // FailIfMissing=false lets the first Open create the file. With Pooling=false,
            // disposing a connection releases the file instead of pooling it. The quoted path
            // keeps folder names with spaces intact.
            localDbConnectionString = String.Format("Data Source=\"{0}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localConnectionPath);
        }

        /// <summary>
        /// Create Flipkart B2C Settings Table
        /// </summary>
        private void CreateFlipkartB2CSettingsTable()
        {
            try
            {
                // This helper uses its own connection, separate from the caller's, so an add, get
                // or delete opens the file at least twice.
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // The column order here must match the INSERT in the private
                        // AddFlipkartB2CSettings and the index-based reads in
                        // GetFlipkartB2CSettings. IF NOT EXISTS does nothing once the table
                        // exists, so it never adds new columns to a file created earlier.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2CSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while creating flipkart B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Create Flipkart B2C Gst Ledger Settings Table
        /// </summary>
        private void CreateFlipkartB2CGstLedgerSettingsTable()
        {
            try
            {
                // Opens and closes its own connection before the caller opens the one it works
                // with.
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // The same rule applies as for the settings table: an existing table is
                        // left unchanged, so schema edits here don't reach files that already
                        // exist.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2CGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while creating flipkart B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Add Flipkart B2C Settings
        /// </summary>
        private void AddFlipkartB2CSettings(List<FlipkartSettings> flipkartSettings, string userName)
        {
            try
            {
                // Runs on a separate connection that is closed before the insert connection below
                // opens. Without it, the first insert into a new file would fail for lack of a
                // table.
                this.CreateFlipkartB2CSettingsTable();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // A null or empty list still leaves the table created and writes no rows.
                        if (flipkartSettings != null)
                        {
                            // Each setting is its own autocommitted insert with no transaction. If
                            // one insert throws, the rows written before it remain.
                            foreach (FlipkartSettings flipkartSetting in flipkartSettings)
                            {
                                command.CommandText = "INSERT INTO FlipkartB2CSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The same command is reused for every row, so clearing stops the
                                // previous row's parameters from accumulating under duplicate
                                // names.
                                command.Parameters.Clear();

                                // The four flags are bound as they are, and GetFlipkartB2CSettings
                                // reads them back with GetBoolean at indexes 0 to 3.
                                SQLiteParameter parameterIsCommonCustomer = command.CreateParameter();
                                parameterIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                parameterIsCommonCustomer.Value = flipkartSetting.IsCommonCustomer;
                                command.Parameters.Add(parameterIsCommonCustomer);

                                SQLiteParameter parameterIsAccountingWithInventory = command.CreateParameter();
                                parameterIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                parameterIsAccountingWithInventory.Value = flipkartSetting.IsAccountingWithInventory;
                                command.Parameters.Add(parameterIsAccountingWithInventory);

                                SQLiteParameter parameterIsCommonSalesLedger = command.CreateParameter();
                                parameterIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                parameterIsCommonSalesLedger.Value = flipkartSetting.IsCommonSalesLedger;
                                command.Parameters.Add(parameterIsCommonSalesLedger);

                                SQLiteParameter parameterIsCommonGstLedger = command.CreateParameter();
                                parameterIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                parameterIsCommonGstLedger.Value = flipkartSetting.IsCommonGstLedger;
                                command.Parameters.Add(parameterIsCommonGstLedger);

                                SQLiteParameter parameterState = command.CreateParameter();
                                parameterState.ParameterName = "@State";
                                // The entity's StateName goes into the State column, and
                                // GetFlipkartB2CSettings reads that column back into StateName.
                                parameterState.Value = flipkartSetting.StateName;
                                command.Parameters.Add(parameterState);

                                SQLiteParameter parameterTaxRate = command.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                parameterTaxRate.Value = flipkartSetting.TaxRate;
                                command.Parameters.Add(parameterTaxRate);

                                SQLiteParameter parameterVoucherType = command.CreateParameter();
                                parameterVoucherType.ParameterName = "@VoucherType";
                                parameterVoucherType.Value = flipkartSetting.VoucherType;
                                command.Parameters.Add(parameterVoucherType);

                                SQLiteParameter parameterCustomerName = command.CreateParameter();
                                parameterCustomerName.ParameterName = "@CustomerName";
                                parameterCustomerName.Value = flipkartSetting.CustomerName;
                                command.Parameters.Add(parameterCustomerName);

                                SQLiteParameter parameterSalesLedger = command.CreateParameter();
                                parameterSalesLedger.ParameterName = "@SalesLedger";
                                parameterSalesLedger.Value = flipkartSetting.SalesLedger;
                                command.Parameters.Add(parameterSalesLedger);

                                SQLiteParameter parameterSGST = command.CreateParameter();
                                parameterSGST.ParameterName = "@SGST";
                                parameterSGST.Value = flipkartSetting.SGST;
                                command.Parameters.Add(parameterSGST);

                                SQLiteParameter parameterCGST = command.CreateParameter();
                                parameterCGST.ParameterName = "@CGST";
                                parameterCGST.Value = flipkartSetting.CGST;
                                command.Parameters.Add(parameterCGST);

                                SQLiteParameter parameterIGST = command.CreateParameter();
                                parameterIGST.ParameterName = "@IGST";
                                parameterIGST.Value = flipkartSetting.IGST;
                                command.Parameters.Add(parameterIGST);

                                SQLiteParameter parameterCreatedBY = command.CreateParameter();
                                parameterCreatedBY.ParameterName = "@CreatedBy";
                                parameterCreatedBY.Value = userName;
                                command.Parameters.Add(parameterCreatedBY);

                                SQLiteParameter parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Each row takes its own local DateTime.Now reading, so timestamps
                                // within one call can differ slightly.
                                parameterCreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(parameterCreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged here and then again by the public AddFlipkartB2CSettings overload before
                // the exception reaches the caller, so one failure produces two log entries.
                this._logger.Error("Exception while adding flipkart B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Add Flipkart B2C Gst Ledger Settings
        /// </summary>
        private void AddFlipkartB2CGstLedgerSettings(List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                // Creating the table on its own connection first means the inserts below work on a
                // new file.
                CreateFlipkartB2CGstLedgerSettingsTable();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {

                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // A null or empty list leaves the GST ledger table created but empty of
                        // new rows.
                        if (FlipkartGstLedgerSettings != null)
                        {
                            foreach (FlipkartGstLedgerSettings flipkartGstLedgerSetting in FlipkartGstLedgerSettings)
                            {
                                // Each tax-rate row is a separate autocommitted insert. The table
                                // has no key, so two rows with the same TaxRate can exist side by
                                // side.
                                command.CommandText = "INSERT INTO FlipkartB2CGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The reused command is cleared so that only this row's six
                                // parameters are bound.
                                command.Parameters.Clear();

                                SQLiteParameter parameterTaxRate = command.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                parameterTaxRate.Value = flipkartGstLedgerSetting.TaxRate;
                                command.Parameters.Add(parameterTaxRate);

                                SQLiteParameter parameterSGST = command.CreateParameter();
                                parameterSGST.ParameterName = "@SGST";
                                parameterSGST.Value = flipkartGstLedgerSetting.SGST;
                                command.Parameters.Add(parameterSGST);

                                SQLiteParameter parameterCGST = command.CreateParameter();
                                parameterCGST.ParameterName = "@CGST";
                                parameterCGST.Value = flipkartGstLedgerSetting.CGST;
                                command.Parameters.Add(parameterCGST);

                                SQLiteParameter parameterIGST = command.CreateParameter();
                                parameterIGST.ParameterName = "@IGST";
                                parameterIGST.Value = flipkartGstLedgerSetting.IGST;
                                command.Parameters.Add(parameterIGST);

                                SQLiteParameter parameterCreatedBY = command.CreateParameter();
                                parameterCreatedBY.ParameterName = "@CreatedBy";
                                parameterCreatedBY.Value = userName;
                                command.Parameters.Add(parameterCreatedBY);

                                SQLiteParameter parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Local time is stored, and GetFlipkartB2CGstLedgerSettings parses
                                // it back from text.
                                parameterCreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(parameterCreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Like the general settings add, this failure is logged here and again by the
                // public overload that calls it.
                this._logger.Error("Exception while adding flipkart B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Add Flipkart B2C Settings
        /// </summary>
        public void AddFlipkartB2CSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            // All general settings are written before any GST ledger row. With no shared
            // transaction, a failure in the second step leaves the first step's rows saved.
            // Nothing is cleared here, so rows from earlier calls stay alongside the new ones.
            try
            {
                this.AddFlipkartB2CSettings(flipkartSettings, userName);
                this.AddFlipkartB2CGstLedgerSettings(FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while adding flipkart setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get Flipkart B2C Settings
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2CSettings()
        {
            try
            {
                // Returned even when no rows exist, so callers receive an empty list and never
                // null.
                List<FlipkartSettings> flipkartSettings = new List<FlipkartSettings>();
                // The table is created before the SELECT so that reading a never-written file
                // returns an empty list instead of a missing-table error.
                this.CreateFlipkartB2CSettingsTable();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        command.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2CSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    FlipkartSettings flipkartSetting = new FlipkartSettings();
                                    // Indexes follow the SELECT list. 0 to 3 are the flags and 4
                                    // is State, then TaxRate, VoucherType, CustomerName,
                                    // SalesLedger, SGST, CGST and IGST at 5 to 11. CreatedBy is 12
                                    // and CreatedDate is 13. The query and these indexes must
                                    // change together.
                                    flipkartSetting.IsCommonCustomer = reader.GetBoolean(0);
                                    flipkartSetting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    flipkartSetting.IsCommonSalesLedger = reader.GetBoolean(2);
                                    flipkartSetting.IsCommonGstLedger = reader.GetBoolean(3);
                                    // Text columns map NULL to a null string instead of throwing.
                                    flipkartSetting.StateName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    flipkartSetting.TaxRate = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    flipkartSetting.VoucherType = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    flipkartSetting.CustomerName = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    flipkartSetting.SalesLedger = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    flipkartSetting.SGST = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    flipkartSetting.CGST = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    flipkartSetting.IGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    flipkartSetting.CreatedBy = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    DateTime createdDate;
                                    // The date is parsed from its text form. If parsing fails,
                                    // TryParse leaves createdDate at DateTime.MinValue and the row
                                    // is still added.
                                    DateTime.TryParse(reader.GetString(13), out createdDate);
                                    flipkartSetting.CreatedDate = createdDate;

                                    flipkartSettings.Add(flipkartSetting);
                                }
                            }
                        }
                    }
                }
                return flipkartSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting flipkart settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get Flipkart B2C Gst Ledger Settings
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();
                // Creating the table first lets a fresh file return an empty list instead of
                // failing on a missing table.
                this.CreateFlipkartB2CGstLedgerSettingsTable();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2CGstLedgerSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = new FlipkartGstLedgerSettings();
                                    // Indexes follow the SELECT list: 0 TaxRate, 1 SGST, 2 CGST, 3
                                    // IGST, 4 CreatedBy and 5 CreatedDate.
                                    flipkartGstLedgerSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    flipkartGstLedgerSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    flipkartGstLedgerSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    flipkartGstLedgerSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    flipkartGstLedgerSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    DateTime createdDate;
                                    // An unparsable date leaves createdDate at DateTime.MinValue,
                                    // and the row is kept.
                                    DateTime.TryParse(reader.GetString(5), out createdDate);
                                    flipkartGstLedgerSetting.CreatedDate = createdDate;

                                    flipkartGstLedgerSettings.Add(flipkartGstLedgerSetting);
                                }
                            }
                        }
                    }
                }
                // Rows come back in whatever order SQLite returns them, since the query has no
                // ORDER BY.
                return flipkartGstLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting flipkart gst ledger settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delete Flipkart B2C Settings
        /// </summary>
        public void DeleteFlipkartB2CSettings()
        {
            try
            {
                // Both tables are created first so that either DELETE works on a file that has
                // never been written.
                this.CreateFlipkartB2CSettingsTable();
                this.CreateFlipkartB2CGstLedgerSettingsTable();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // The two deletes are separate autocommitted statements. If the second one
                        // throws, the general settings are already gone while the GST ledger rows
                        // remain.
                        command.CommandText = "DELETE FROM FlipkartB2CSettings";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM FlipkartB2CGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The detail is logged and the original exception is rethrown unchanged to the
                // caller.
                this._logger.Error("Exception while deleting flipkart setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
