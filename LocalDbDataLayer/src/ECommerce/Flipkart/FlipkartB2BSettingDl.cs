/*
 * Stores and reads one company's B2B sales export settings in a local SQLite file with two tables.
 * The settings table holds four flags plus text for state, tax rate, voucher type, customer name,
 * sales ledger and the SGST, CGST and IGST fields; the GST ledger table holds a tax rate with
 * SGST, CGST and IGST text. The constructor fixes the file path from the company id, and every
 * method opens its own short-lived connection from that string. Each read, write and delete first
 * runs CREATE TABLE IF NOT EXISTS, so tables appear on first use. Adding only appends rows, so
 * replacing saved settings takes a delete call first.
 */
using BusinessEntity.ECommerce.Flipkart;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// One instance serves one company, since the database path is fixed at construction and never
    /// changes afterwards.
    /// </summary>
    public class FlipkartB2BSettingDl : IFlipkartB2BSettingDl
    {
        #region Variables

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built once by the constructor; every method opens a new SQLiteConnection from it and
        /// disposes it before returning, so no connection is held between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Ensures the per-company folder exists and builds the connection string; no database file
        /// is opened or created here, that happens on the first Open.
        /// </summary>
        public FlipkartB2BSettingDl(Guid companyId)
        {
            // ApplicationData is the current user's roaming application data folder, so settings
            // are kept per Windows user as well as per company.
            var commonApplicationDataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally"));
            }

            // The company id in its default hyphenated form names a subfolder, so two companies
            // never share a database file.
            string appDataFolderPath = Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(appDataFolderPath))
            {
                Directory.CreateDirectory(appDataFolderPath);
            }

            var filePath = Path.Combine(appDataFolderPath, "FlipkartSettingB2B.db");
            // FailIfMissing=false lets Open create the file if it is absent; Pooling=false means
            // disposing a connection really closes the file; BinaryGUID=False makes the provider
            // store GUIDs as text.
            localDbConnectionString = string.Format($"Data Source=\"{filePath}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion

        #region Flipkart Sales Export Setting

        #region Private Methods
        /// <summary>
        /// This method will create table in SQLite File
        /// </summary>
        private void CreateFlipkartB2BSettingsTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    // Opening this connection creates the database file if it does not exist yet,
                    // because the connection string sets FailIfMissing=false.
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // The four flag columns use BOOLEAN, which SQLite stores with numeric
                        // affinity, and the read path pulls them back with GetBoolean; CreatedDate
                        // is written from a DateTime but read back with GetString, so its stored
                        // form must stay parsable by DateTime.TryParse.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2BSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged here and rethrown unchanged, so callers also see it and may
                // log it again in their own catch.
                _logger.Error($"Exception while creating Flipkart b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will create table in SQLite File
        /// </summary>
        private void CreateFlipkartB2BGstLedgerSettingsTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    // The connection is disposed at the end of the using block; with pooling off,
                    // this releases the file handle.
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // IF NOT EXISTS lets this run before every access without touching
                        // existing rows or failing when the table is already there.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2BGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while creating Flipkart b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will insert Flipkart b2b settings
        /// </summary>
        /// <param name="flipkartSettings"></param>
        /// <param name="userName"></param>
        private void AddFlipkartB2BSettings(List<FlipkartSettings> flipkartSettings, String userName)
        {
            try
            {
                // Runs before the insert connection is opened so that an INSERT into a fresh file
                // does not fail with a missing table; the table is created on its own connection,
                // which is closed again first.
                CreateFlipkartB2BSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // A null list writes nothing and raises no error, though the table has
                        // still been created; an empty list behaves the same.
                        if (flipkartSettings != null)
                        {
                            // Rows are inserted in list order, and duplicates are written as
                            // separate rows, since the table has no key or unique constraint.
                            foreach (var flipkartSetting in flipkartSettings)
                            {
                                // One command object is reused for every row. Its parameters are
                                // cleared and set again for each row.
                                command.CommandText = @"INSERT INTO FlipkartB2BSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Without this clear, the second row would add a second set of
                                // parameters with the same names on top of the first.
                                command.Parameters.Clear();

                                var isCommonCustomerParameter = command.CreateParameter();
                                isCommonCustomerParameter.ParameterName = "@IsCommonCustomer";
                                isCommonCustomerParameter.Value = flipkartSetting.IsCommonCustomer;
                                command.Parameters.Add(isCommonCustomerParameter);

                                var isAccountingWithInventoryParameter = command.CreateParameter();
                                isAccountingWithInventoryParameter.ParameterName = "@IsAccountingWithInventory";
                                isAccountingWithInventoryParameter.Value = flipkartSetting.IsAccountingWithInventory;
                                command.Parameters.Add(isAccountingWithInventoryParameter);

                                var isCommonSalesLedgerParameter = command.CreateParameter();
                                isCommonSalesLedgerParameter.ParameterName = "@IsCommonSalesLedger";
                                isCommonSalesLedgerParameter.Value = flipkartSetting.IsCommonSalesLedger;
                                command.Parameters.Add(isCommonSalesLedgerParameter);

                                var isCommonGstLedgerParameter = command.CreateParameter();
                                isCommonGstLedgerParameter.ParameterName = "@IsCommonGstLedger";
                                isCommonGstLedgerParameter.Value = flipkartSetting.IsCommonGstLedger;
                                command.Parameters.Add(isCommonGstLedgerParameter);

                                var stateParameter = command.CreateParameter();
                                stateParameter.ParameterName = "@State";
                                // The entity's StateName goes into the State column; the read path
                                // maps State back to StateName.
                                stateParameter.Value = flipkartSetting.StateName;
                                command.Parameters.Add(stateParameter);

                                var taxRateParameter = command.CreateParameter();
                                taxRateParameter.ParameterName = "@TaxRate";
                                taxRateParameter.Value = flipkartSetting.TaxRate;
                                command.Parameters.Add(taxRateParameter);

                                var voucherTypeParameter = command.CreateParameter();
                                voucherTypeParameter.ParameterName = "@VoucherType";
                                voucherTypeParameter.Value = flipkartSetting.VoucherType;
                                command.Parameters.Add(voucherTypeParameter);

                                var customerNameParameter = command.CreateParameter();
                                customerNameParameter.ParameterName = "@CustomerName";
                                customerNameParameter.Value = flipkartSetting.CustomerName;
                                command.Parameters.Add(customerNameParameter);

                                var salesLedgerParameter = command.CreateParameter();
                                salesLedgerParameter.ParameterName = "@SalesLedger";
                                salesLedgerParameter.Value = flipkartSetting.SalesLedger;
                                command.Parameters.Add(salesLedgerParameter);

                                var sGSTParameter = command.CreateParameter();
                                sGSTParameter.ParameterName = "@SGST";
                                sGSTParameter.Value = flipkartSetting.SGST;
                                command.Parameters.Add(sGSTParameter);

                                var cGSTParameter = command.CreateParameter();
                                cGSTParameter.ParameterName = "@CGST";
                                cGSTParameter.Value = flipkartSetting.CGST;
                                command.Parameters.Add(cGSTParameter);

                                var iGSTParameter = command.CreateParameter();
                                iGSTParameter.ParameterName = "@IGST";
                                iGSTParameter.Value = flipkartSetting.IGST;
                                command.Parameters.Add(iGSTParameter);

                                var createdByParameter = command.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // The same user name is stamped on every row of this call.
                                createdByParameter.Value = userName;
                                command.Parameters.Add(createdByParameter);

                                var createdDateParameter = command.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                // Taken per row in local time, so rows added in one call can carry
                                // slightly different timestamps.
                                createdDateParameter.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParameter);

                                // No transaction wraps the loop, so each row is committed as it
                                // runs; if row three of five fails, rows one and two stay in the
                                // table and the exception ends the loop.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Flipkart b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will insert Flipkart gst ledger b2b settings
        /// </summary>
        /// <param name="flipkartGstLedgerSettings"></param>
        /// <param name="userName"></param>
        private void AddFlipkartB2BGstLedgerSettings(List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, String userName)
        {
            try
            {
                // The table is ensured first for the same reason as in the settings insert.
                CreateFlipkartB2BGstLedgerSettingsTable();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Null or empty input writes no rows and is not an error.
                        if (flipkartGstLedgerSettings != null)
                        {
                            foreach (var flipkartGstLedgerSetting in flipkartGstLedgerSettings)
                            {
                                command.CommandText = @"INSERT INTO FlipkartB2BGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Clearing before adding keeps exactly six parameters on the
                                // reused command for each row.
                                command.Parameters.Clear();

                                var taxRateParameter = command.CreateParameter();
                                taxRateParameter.ParameterName = "@TaxRate";
                                taxRateParameter.Value = flipkartGstLedgerSetting.TaxRate;
                                command.Parameters.Add(taxRateParameter);

                                var sGSTParameter = command.CreateParameter();
                                sGSTParameter.ParameterName = "@SGST";
                                sGSTParameter.Value = flipkartGstLedgerSetting.SGST;
                                command.Parameters.Add(sGSTParameter);

                                var cGSTParameter = command.CreateParameter();
                                cGSTParameter.ParameterName = "@CGST";
                                cGSTParameter.Value = flipkartGstLedgerSetting.CGST;
                                command.Parameters.Add(cGSTParameter);

                                var iGSTParameter = command.CreateParameter();
                                iGSTParameter.ParameterName = "@IGST";
                                iGSTParameter.Value = flipkartGstLedgerSetting.IGST;
                                command.Parameters.Add(iGSTParameter);

                                var createdByParameter = command.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // Every GST ledger row from one call carries the same CreatedBy.
                                createdByParameter.Value = userName;
                                command.Parameters.Add(createdByParameter);

                                var createdDateParameter = command.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                createdDateParameter.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParameter);

                                // Each row commits on its own; a failure part way leaves earlier
                                // rows written.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Flipkart b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method will insert Flipkart b2b settings
        /// </summary>
        /// <param name="flipkartSettings"></param>
        /// <param name="flipkartGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddFlipkartB2BSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, String userName)
        {
            try
            {
                // Settings rows are written before GST ledger rows, each on its own connection
                // with no shared transaction; if the GST ledger insert throws, the settings rows
                // already added remain.
                AddFlipkartB2BSettings(flipkartSettings, userName);
                AddFlipkartB2BGstLedgerSettings(flipkartGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                // Errors from the inner methods are already logged there, so one failure is logged
                // at least twice before being rethrown.
                _logger.Error($"Exception while adding Flipkart setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will get Flipkart b2b settings
        /// </summary>
        /// <returns></returns>
        public List<FlipkartSettings> GetFlipkartB2BSettings()
        {
            try
            {
                // Returned empty, never null, when the table has no rows.
                var flipkartSettings = new List<FlipkartSettings>();

                // Creating the table first makes a read from a new file return an empty list
                // instead of failing with no such table.
                CreateFlipkartB2BSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Reader ordinals below rely on this column order; adding or moving a
                        // column means renumbering every GetX call.
                        command.CommandText = @"SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2BSettings";
                        using (var dataReader = command.ExecuteReader())
                        {
                            // HasRows only skips the loop; Read would return false at once on an
                            // empty result anyway.
                            if (dataReader.HasRows)
                            {
                                while (dataReader.Read())
                                {
                                    FlipkartSettings flipkartSetting = new FlipkartSettings();
                                    // Ordinals 0 to 3 are the four flag columns, read with
                                    // GetBoolean and no IsDBNull check, unlike the text columns
                                    // after them.
                                    flipkartSetting.IsCommonCustomer = dataReader.GetBoolean(0);
                                    flipkartSetting.IsAccountingWithInventory = dataReader.GetBoolean(1);
                                    flipkartSetting.IsCommonSalesLedger = dataReader.GetBoolean(2);
                                    flipkartSetting.IsCommonGstLedger = dataReader.GetBoolean(3);
                                    // A NULL text column becomes a null string rather than an
                                    // exception from GetString.
                                    flipkartSetting.StateName = dataReader.IsDBNull(4) ? null : dataReader.GetString(4);
                                    flipkartSetting.TaxRate = dataReader.IsDBNull(5) ? null : dataReader.GetString(5);
                                    flipkartSetting.VoucherType = dataReader.IsDBNull(6) ? null : dataReader.GetString(6);
                                    flipkartSetting.CustomerName = dataReader.IsDBNull(7) ? null : dataReader.GetString(7);
                                    flipkartSetting.SalesLedger = dataReader.IsDBNull(8) ? null : dataReader.GetString(8);
                                    flipkartSetting.SGST = dataReader.IsDBNull(9) ? null : dataReader.GetString(9);
                                    flipkartSetting.CGST = dataReader.IsDBNull(10) ? null : dataReader.GetString(10);
                                    flipkartSetting.IGST = dataReader.IsDBNull(11) ? null : dataReader.GetString(11);
                                    // CreatedBy holds the userName passed to the add method when
                                    // the row was written.
                                    flipkartSetting.CreatedBy = dataReader.IsDBNull(12) ? null : dataReader.GetString(12);

                                    // This local receives the parsed CreatedDate column value.
                                    DateTime modifiedAt;
                                    // If the stored text does not parse, TryParse leaves the value
                                    // at DateTime.MinValue and the row is still returned; the text
                                    // is parsed using the current culture.
                                    DateTime.TryParse(dataReader.GetString(13), out modifiedAt);
                                    flipkartSetting.CreatedDate = modifiedAt;

                                    flipkartSettings.Add(flipkartSetting);
                                }
                            }
                        }
                    }
                }

                // On any failure the exception is logged and rethrown, so a partial list is never
                // returned.
                return flipkartSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Flipkart settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This mehtod will get Flipkart gst ledger settings
        /// </summary>
        /// <returns></returns>
        public List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings()
        {
            try
            {
                var flipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

                // As in the settings read, the table is ensured so a fresh file yields an empty
                // list.
                CreateFlipkartB2BGstLedgerSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Ordinals 0 to 5 below follow this column order.
                        command.CommandText = @"SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM FlipkartB2BGstLedgerSettings";
                        using (var dataReader = command.ExecuteReader())
                        {
                            if (dataReader.HasRows)
                            {
                                while (dataReader.Read())
                                {
                                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = new FlipkartGstLedgerSettings();
                                    // Every text column is null-checked, so rows with missing
                                    // values map to null properties.
                                    flipkartGstLedgerSetting.TaxRate = dataReader.IsDBNull(0) ? null : dataReader.GetString(0);
                                    flipkartGstLedgerSetting.SGST = dataReader.IsDBNull(1) ? null : dataReader.GetString(1);
                                    flipkartGstLedgerSetting.CGST = dataReader.IsDBNull(2) ? null : dataReader.GetString(2);
                                    flipkartGstLedgerSetting.IGST = dataReader.IsDBNull(3) ? null : dataReader.GetString(3);
                                    flipkartGstLedgerSetting.CreatedBy = dataReader.IsDBNull(4) ? null : dataReader.GetString(4);

                                    DateTime modifiedAt;
                                    // An unparsable CreatedDate becomes DateTime.MinValue instead
                                    // of throwing.
                                    DateTime.TryParse(dataReader.GetString(5), out modifiedAt);
                                    flipkartGstLedgerSetting.CreatedDate = modifiedAt;

                                    flipkartGstLedgerSettings.Add(flipkartGstLedgerSetting);
                                }
                            }
                        }
                    }
                }

                // Empty when the table has no rows; never null.
                return flipkartGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Flipkart gst ledger settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will delete Flipkart b2b settings
        /// </summary>
        public void DeleteFlipkartB2BSettings()
        {
            try
            {
                // Both tables are ensured first so neither DELETE fails with no such table on a
                // fresh file.
                CreateFlipkartB2BSettingsTable();
                CreateFlipkartB2BGstLedgerSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Removes every row regardless of CreatedBy, clearing the whole saved
                        // configuration for this company.
                        command.CommandText = @"DELETE FROM FlipkartB2BSettings";
                        command.ExecuteNonQuery();

                        // Runs on the same connection after the first DELETE, with no transaction;
                        // if this one fails, the settings table has already been emptied.
                        command.CommandText = @"DELETE FROM FlipkartB2BGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Flipkart setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion

        #endregion
    }
}
