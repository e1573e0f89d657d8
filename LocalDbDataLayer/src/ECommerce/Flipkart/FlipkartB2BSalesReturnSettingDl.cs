/*
 * Stores one company's Flipkart B2B sales-return settings in a per-company SQLite file split
 * across two tables. One table holds general settings rows (four flags, state, tax rate, voucher
 * type, customer, sales ledger and three tax columns); the other holds GST ledger rows of tax rate
 * with SGST, CGST and IGST text. The public add writes the settings list and then the GST ledger
 * list, each through a private method that first runs its table's CREATE TABLE IF NOT EXISTS. The
 * reads and the delete also create the tables first, so any method works on a new file. Adding
 * only appends, so replacing stored settings takes DeleteFlipkartB2BSalesReturnSettings followed
 * by an add.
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
    /// Each instance serves one company; its connection string is fixed at construction and never
    /// changes afterwards.
    /// </summary>
    public class FlipkartB2BSalesReturnSettingDl : IFlipkartB2BSalesReturnSettingDl
    {
        #region Local Variables

        /// <summary>
        /// Both private and public methods log. A failure inside the three-argument
        /// AddFlipkartB2BSalesReturnSettings is therefore logged twice before it reaches the
        /// caller.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled in by the constructor; every method opens a fresh connection with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion Local Variables

        #region Constructor

        /// <summary>
        /// Uses the same company folder as FlipkartB2BFieldMappingDl but its own database file, so
        /// the two stores never share tables.
        /// </summary>
        public FlipkartB2BSalesReturnSettingDl(Guid companyId)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(path, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(path, "PririRaApp", "LocalDb", "Tally"));
            }
            // The folders must exist before the first Open, because SQLite creates a missing
            // database file but not missing folders.
            string folderPath = Path.Combine(path, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // Both tables of this class live in this one file.
            string databaseName = "FlipkartSalesReturnSettingB2B.db";
            string databaseFilePath = Path.Combine(folderPath, databaseName);

            // With no pooling, each disposed connection releases the file. FailIfMissing=false
            // creates the file on first Open, and BinaryGUID=False keeps any Guid as text.
            localDbConnectionString = string.Format("Data Source=\"" + databaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Ensures the settings table exists, on a connection of its own that is closed before the
        /// caller opens its next one.
        /// </summary>
        private void CreateFlipkartB2BSalesReturnSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // IF NOT EXISTS leaves an existing table as it is, so editing this column
                        // list does not alter files already created. The INSERT and SELECT below
                        // must name the same columns.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2BSalesReturnSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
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
        /// Same pattern for the GST ledger table, which holds tax rate, SGST, CGST and IGST text,
        /// with the creator and time.
        /// </summary>
        private void CreateFlipkartB2BSalesReturnGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2BSalesReturnGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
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
        /// Private two-argument overload used by the public add. It appends one row per
        /// FlipkartSettings, stamped with userName and local DateTime.Now; a null list only creates
        /// the table.
        /// </summary>
        private void AddFlipkartB2BSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, string userName)
        {
            try
            {
                // Runs on its own connection, which is closed before this method opens another.
                CreateFlipkartB2BSalesReturnSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        if (flipkartSalesReturnSettings != null)
                        {
                            foreach (var item in flipkartSalesReturnSettings)
                            {
                                // Each of the fourteen @names must have a matching parameter added
                                // below, or the insert fails.
                                command.CommandText = "INSERT INTO FlipkartB2BSalesReturnSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Clearing per row stops the previous row's parameters from piling
                                // up on the reused command.
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@IsCommonCustomer";
                                // The four flags are read back with GetBoolean in
                                // GetFlipkartB2BSalesReturnSettings, so whatever is stored here
                                // must be readable as a bool.
                                parameter.Value = item.IsCommonCustomer;
                                command.Parameters.Add(parameter);

                                SQLiteParameter parameter1 = command.CreateParameter();
                                parameter1.ParameterName = "@IsAccountingWithInventory";
                                parameter1.Value = item.IsAccountingWithInventory;
                                command.Parameters.Add(parameter1);

                                SQLiteParameter parameter2 = command.CreateParameter();
                                parameter2.ParameterName = "@IsCommonSalesLedger";
                                parameter2.Value = item.IsCommonSalesLedger;
                                command.Parameters.Add(parameter2);

                                SQLiteParameter parameter3 = command.CreateParameter();
                                parameter3.ParameterName = "@IsCommonGstLedger";
                                parameter3.Value = item.IsCommonGstLedger;
                                command.Parameters.Add(parameter3);

                                SQLiteParameter parameter4 = command.CreateParameter();
                                parameter4.ParameterName = "@State";
                                // The entity's StateName is stored in the column named State and
                                // read back into StateName.
                                parameter4.Value = item.StateName;
                                command.Parameters.Add(parameter4);

                                SQLiteParameter parameter5 = command.CreateParameter();
                                parameter5.ParameterName = "@TaxRate";
                                parameter5.Value = item.TaxRate;
                                command.Parameters.Add(parameter5);

                                SQLiteParameter parameter6 = command.CreateParameter();
                                parameter6.ParameterName = "@VoucherType";
                                parameter6.Value = item.VoucherType;
                                command.Parameters.Add(parameter6);

                                SQLiteParameter parameter7 = command.CreateParameter();
                                parameter7.ParameterName = "@CustomerName";
                                parameter7.Value = item.CustomerName;
                                command.Parameters.Add(parameter7);

                                SQLiteParameter parameter8 = command.CreateParameter();
                                parameter8.ParameterName = "@SalesLedger";
                                parameter8.Value = item.SalesLedger;
                                command.Parameters.Add(parameter8);

                                SQLiteParameter parameter9 = command.CreateParameter();
                                parameter9.ParameterName = "@SGST";
                                parameter9.Value = item.SGST;
                                command.Parameters.Add(parameter9);

                                SQLiteParameter parameter10 = command.CreateParameter();
                                parameter10.ParameterName = "@CGST";
                                parameter10.Value = item.CGST;
                                command.Parameters.Add(parameter10);

                                SQLiteParameter parameter11 = command.CreateParameter();
                                parameter11.ParameterName = "@IGST";
                                parameter11.Value = item.IGST;
                                command.Parameters.Add(parameter11);

                                SQLiteParameter parameter12 = command.CreateParameter();
                                parameter12.ParameterName = "@CreatedBy";
                                parameter12.Value = userName;
                                command.Parameters.Add(parameter12);

                                SQLiteParameter parameter13 = command.CreateParameter();
                                parameter13.ParameterName = "@CreatedDate";
                                // DateTime.Now is local time, so CreatedDate follows the machine's
                                // time zone.
                                parameter13.Value = DateTime.Now;
                                command.Parameters.Add(parameter13);

                                // Each row commits on its own, so a failure partway keeps the rows
                                // already inserted.
                                command.ExecuteNonQuery();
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
        /// Same append pattern for the GST ledger list: ensure the table, then insert one
        /// six-column row per item, with a null list inserting nothing.
        /// </summary>
        private void AddFlipkartB2BSalesReturnGstLedgerSettings(List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                CreateFlipkartB2BSalesReturnGstLedgerSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        if (FlipkartGstLedgerSettings != null)
                        {
                            foreach (var item in FlipkartGstLedgerSettings)
                            {
                                // The column list here must stay in line with the CREATE statement
                                // in CreateFlipkartB2BSalesReturnGstLedgerSettingsTable.
                                command.CommandText = "INSERT INTO FlipkartB2BSalesReturnGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@TaxRate";
                                parameter.Value = item.TaxRate;
                                command.Parameters.Add(parameter);

                                SQLiteParameter parameter1 = command.CreateParameter();
                                parameter1.ParameterName = "@SGST";
                                parameter1.Value = item.SGST;
                                command.Parameters.Add(parameter1);

                                SQLiteParameter parameter2 = command.CreateParameter();
                                parameter2.ParameterName = "@CGST";
                                parameter2.Value = item.CGST;
                                command.Parameters.Add(parameter2);

                                SQLiteParameter parameter3 = command.CreateParameter();
                                parameter3.ParameterName = "@IGST";
                                parameter3.Value = item.IGST;
                                command.Parameters.Add(parameter3);

                                SQLiteParameter parameter4 = command.CreateParameter();
                                parameter4.ParameterName = "@CreatedBy";
                                parameter4.Value = userName;
                                command.Parameters.Add(parameter4);

                                SQLiteParameter parameter5 = command.CreateParameter();
                                parameter5.ParameterName = "@CreatedDate";
                                parameter5.Value = DateTime.Now;
                                command.Parameters.Add(parameter5);

                                // As with the settings rows, each insert commits by itself.
                                command.ExecuteNonQuery();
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

        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Writes the settings first and the GST ledger rows second, each on its own connection
        /// with no shared transaction. If the second write fails, the settings rows already
        /// inserted stay in the file.
        /// </summary>
        public void AddFlipkartB2BSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName)
        {
            try
            {
                AddFlipkartB2BSalesReturnSettings(flipkartSalesReturnSettings, userName);
                AddFlipkartB2BSalesReturnGstLedgerSettings(FlipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                // Exceptions from either private call were already logged there; this logs them
                // again before rethrowing.
                _logger.Error("Exception while adding flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every settings row into a FlipkartSettings. An empty table returns an empty list,
        /// and row order is whatever SQLite returns, as there is no ORDER BY.
        /// </summary>
        public List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings()
        {
            try
            {
                List<FlipkartSettings> flipkartSalesReturnSettings = new List<FlipkartSettings>();
                // Creating the table first keeps the SELECT from failing with "no such table" on a
                // new file.
                CreateFlipkartB2BSalesReturnSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2BSalesReturnSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // HasRows is false on an empty table, so the list stays empty.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    FlipkartSettings FlipkartSetting = new FlipkartSettings();
                                    // Column indexes follow the SELECT list, 0 to 13; adding a
                                    // column to the query means shifting every index after it.
                                    FlipkartSetting.IsCommonCustomer = reader.GetBoolean(0);
                                    FlipkartSetting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    FlipkartSetting.IsCommonSalesLedger = reader.GetBoolean(2);
                                    FlipkartSetting.IsCommonGstLedger = reader.GetBoolean(3);
                                    // A NULL text column is read as null.
                                    FlipkartSetting.StateName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    FlipkartSetting.TaxRate = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    FlipkartSetting.VoucherType = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    FlipkartSetting.CustomerName = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    FlipkartSetting.SalesLedger = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    FlipkartSetting.SGST = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    FlipkartSetting.CGST = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    FlipkartSetting.IGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    FlipkartSetting.CreatedBy = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    // If the stored text does not parse, createdDate stays
                                    // DateTime.MinValue and the row is still returned.
                                    DateTime.TryParse(reader.GetString(13), out DateTime createdDate);
                                    FlipkartSetting.CreatedDate = createdDate;
                                    flipkartSalesReturnSettings.Add(FlipkartSetting);
                                }
                            }
                        }
                    }
                }

                return flipkartSalesReturnSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list, never null. A NULL text column is read as null here too.
        /// </summary>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();
                // Ensures the GST ledger table exists, so a new file yields an empty list instead
                // of an error.
                CreateFlipkartB2BSalesReturnGstLedgerSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The indexes 0 to 5 below follow this column order.
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2BSalesReturnGstLedgerSettings";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    FlipkartGstLedgerSettings FlipkartGSTLedgerSetting = new FlipkartGstLedgerSettings();
                                    FlipkartGSTLedgerSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    FlipkartGSTLedgerSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    FlipkartGSTLedgerSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    FlipkartGSTLedgerSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    FlipkartGSTLedgerSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // The CreatedDate stored from DateTime.Now is parsed back
                                    // here; text that fails to parse gives DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(5), out DateTime createdDate);
                                    FlipkartGSTLedgerSetting.CreatedDate = createdDate;
                                    flipkartGstLedgerSettings.Add(FlipkartGSTLedgerSetting);
                                }
                            }
                        }
                    }
                }

                return flipkartGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears both tables but keeps their schemas. Both tables are created first, so neither
        /// DELETE fails on a new file.
        /// </summary>
        public void DeleteFlipkartB2BSalesReturnSettings()
        {
            try
            {
                CreateFlipkartB2BSalesReturnSettingsTable();
                CreateFlipkartB2BSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The two deletes share one connection but no transaction, so if the
                        // second fails the settings table is already empty.
                        command.CommandText = "DELETE FROM FlipkartB2BSalesReturnSettings";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM FlipkartB2BSalesReturnGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // throw; keeps the original exception and stack for the caller.
                _logger.Error("Exception while deleting flipkartSalesReturn setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion Public Methods
    }
}
