/*
 * Keeps a company's sales template settings in one SQLite file under the user's roaming
 * application-data folder, across two tables: a main settings table and a table of GST ledger
 * names per tax rate. The constructor only makes folders and builds the connection string. Every
 * method that touches a table first runs its CREATE TABLE IF NOT EXISTS, so tables appear on first
 * use and a fresh file never fails a read or delete. Saving goes through the public
 * AddSalesTemplateSettings, which writes the main rows and then the ledger rows, each on its own
 * connection. Rows are only appended; DeleteSalesTemplateSettings empties both tables, and the
 * readers return rows sorted by tax rate or by state.
 */
using BusinessEntity.SalesTemplate;
using log4net;
using LocalDbDataLayer.Interface.SalesTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesTemplate
{
    /// <summary>
    /// The only state kept between calls is the connection string; each method opens and disposes
    /// its own connection.
    /// </summary>
    public class SalesTemplateSettingDl : ISalesTemplateSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and used by every method; the file path inside it is quoted
        /// so spaces are allowed.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// The database file sits straight in the company folder, so one company has one settings
        /// file shared by both tables, whatever the template.
        /// </summary>
        public SalesTemplateSettingDl(Guid companyId)
        {
            var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Creates the base folder first and then the company folder, skipping each one that
            // already exists.
            if (!Directory.Exists(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally"));

            var pririraDataFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(pririraDataFolderPath))
                Directory.CreateDirectory(pririraDataFolderPath);

            var optionalSettingDatabaseFilePath = Path.Combine(pririraDataFolderPath, "SalesTemplateSetting.db");
            // Pooling=false lets each using block really close the file. FailIfMissing=false lets
            // the first Open create it, and BinaryGUID=False stores any GUID as text.
            localDbConnectionString = String.Format("Data Source=\"" + optionalSettingDatabaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Safe to call any number of times, because IF NOT EXISTS makes repeat runs do nothing;
        /// the writer, the reader and the delete method each call it before using the table.
        /// </summary>
        private void CreateSalesTemplateSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // Column order here matches the INSERT and SELECT lists below. IF NOT
                        // EXISTS never alters a table that already exists, so a new column added
                        // here reaches only newly created files; older files keep their old shape,
                        // and inserts naming the new column would fail there.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS SalesTemplateSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, CessLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating sales template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same create-if-missing rule for the table of ledger names per tax rate.
        /// </summary>
        private void CreateSalesTemplateGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // TaxRate is TEXT, so ORDER BY TaxRate in the reader sorts it as text:
                        // "18", "28", "5" come out in that order, not numerically.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS SalesTemplateGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating Sales Template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Private writer for the main table. It appends one row per entry, each stamped with the
        /// same userName and its own local time. A null list writes nothing once the table exists.
        /// No transaction wraps the loop, so if an insert throws, the rows before it remain.
        /// </summary>
        private void AddSalesTemplateSettings(List<SalesTemplateSettings> salesTemplateSettingsList, string userName)
        {
            try
            {
                CreateSalesTemplateSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        if (salesTemplateSettingsList != null)
                        {
                            foreach (SalesTemplateSettings salesTemplateSettings in salesTemplateSettingsList)
                            {
                                // Each @name here must match one parameter added below; a missing
                                // or extra one makes the insert fail.
                                command.CommandText = "INSERT INTO SalesTemplateSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) " +
                                                 "VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @CessLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Cleared because the same command is reused for every row.
                                command.Parameters.Clear();

                                SQLiteParameter isCommonCustomerParam = command.CreateParameter();
                                isCommonCustomerParam.ParameterName = "@IsCommonCustomer";
                                // The bool flags go into BOOLEAN columns and
                                // GetSalesTemplateSettings reads them back with GetBoolean.
                                isCommonCustomerParam.Value = salesTemplateSettings.IsCommonCustomer;
                                command.Parameters.Add(isCommonCustomerParam);

                                SQLiteParameter isAccountingWithInventoryParam = command.CreateParameter();
                                isAccountingWithInventoryParam.ParameterName = "@IsAccountingWithInventory";
                                isAccountingWithInventoryParam.Value = salesTemplateSettings.IsAccountingWithInventory;
                                command.Parameters.Add(isAccountingWithInventoryParam);

                                SQLiteParameter isCommonSalesLedgerParam = command.CreateParameter();
                                isCommonSalesLedgerParam.ParameterName = "@IsCommonSalesLedger";
                                isCommonSalesLedgerParam.Value = salesTemplateSettings.IsCommonSalesLedger;
                                command.Parameters.Add(isCommonSalesLedgerParam);

                                SQLiteParameter isCommonGstLedgerParam = command.CreateParameter();
                                isCommonGstLedgerParam.ParameterName = "@IsCommonGstLedger";
                                isCommonGstLedgerParam.Value = salesTemplateSettings.IsCommonGstLedger;
                                command.Parameters.Add(isCommonGstLedgerParam);

                                SQLiteParameter shippingExpenseLedgerNameParam = command.CreateParameter();
                                shippingExpenseLedgerNameParam.ParameterName = "@ShippingExpenseLedgerName";
                                shippingExpenseLedgerNameParam.Value = salesTemplateSettings.ShippingExpenseLedgerName;
                                command.Parameters.Add(shippingExpenseLedgerNameParam);

                                SQLiteParameter cessLedgerNameParam = command.CreateParameter();
                                cessLedgerNameParam.ParameterName = "@CessLedgerName";
                                cessLedgerNameParam.Value = salesTemplateSettings.CessLedgerName;
                                command.Parameters.Add(cessLedgerNameParam);

                                SQLiteParameter stateParam = command.CreateParameter();
                                stateParam.ParameterName = "@State";
                                // The State column is filled from the StateName property; the
                                // reader maps it back the same way.
                                stateParam.Value = salesTemplateSettings.StateName;
                                command.Parameters.Add(stateParam);

                                SQLiteParameter taxRateParam = command.CreateParameter();
                                taxRateParam.ParameterName = "@TaxRate";
                                taxRateParam.Value = salesTemplateSettings.TaxRate;
                                command.Parameters.Add(taxRateParam);

                                SQLiteParameter customerNameParam = command.CreateParameter();
                                customerNameParam.ParameterName = "@VoucherType";
                                customerNameParam.Value = salesTemplateSettings.VoucherType;
                                command.Parameters.Add(customerNameParam);

                                SQLiteParameter customerNameParam1 = command.CreateParameter();
                                customerNameParam1.ParameterName = "@CustomerName";
                                customerNameParam1.Value = salesTemplateSettings.CustomerName;
                                command.Parameters.Add(customerNameParam1);

                                SQLiteParameter salesLedgerParam = command.CreateParameter();
                                salesLedgerParam.ParameterName = "@SalesLedger";
                                salesLedgerParam.Value = salesTemplateSettings.SalesLedger;
                                command.Parameters.Add(salesLedgerParam);

                                SQLiteParameter taxSGSTParam = command.CreateParameter();
                                taxSGSTParam.ParameterName = "@SGST";
                                taxSGSTParam.Value = salesTemplateSettings.SGST;
                                command.Parameters.Add(taxSGSTParam);

                                SQLiteParameter taxCGSTParam = command.CreateParameter();
                                taxCGSTParam.ParameterName = "@CGST";
                                taxCGSTParam.Value = salesTemplateSettings.CGST;
                                command.Parameters.Add(taxCGSTParam);

                                SQLiteParameter taxIGSTParam = command.CreateParameter();
                                taxIGSTParam.ParameterName = "@IGST";
                                taxIGSTParam.Value = salesTemplateSettings.IGST;
                                command.Parameters.Add(taxIGSTParam);

                                SQLiteParameter createdByParam = command.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                createdByParam.Value = userName;
                                command.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = command.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // Local time, not UTC; the readers turn it back into a DateTime by
                                // parsing the stored text.
                                createdDateParam.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParam);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding Sales Template b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Private writer for the ledger table, with the same append-only, null-list and
        /// per-row-timestamp behaviour as the main-table writer.
        /// </summary>
        private void AddSalesTemplateGstLedgerSettings(List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                CreateSalesTemplateGstLedgerSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        if (salesTemplateGstLedgerSettingsList != null)
                        {
                            foreach (SalesTemplateGstLedgerSettings salesTemplateGstLedgerSettings in salesTemplateGstLedgerSettingsList)
                            {
                                // Each row links one tax rate to its SGST, CGST and IGST ledger
                                // names.
                                command.CommandText = "INSERT INTO SalesTemplateGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) " +
                                 "VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The reused command drops the previous row's parameters before
                                // getting new ones.
                                command.Parameters.Clear();

                                SQLiteParameter taxRateParam = command.CreateParameter();
                                taxRateParam.ParameterName = "@TaxRate";
                                taxRateParam.Value = salesTemplateGstLedgerSettings.TaxRate;
                                command.Parameters.Add(taxRateParam);
                                
                                SQLiteParameter taxSGSTParam = command.CreateParameter();
                                taxSGSTParam.ParameterName = "@SGST";
                                taxSGSTParam.Value = salesTemplateGstLedgerSettings.SGST;
                                command.Parameters.Add(taxSGSTParam);

                                SQLiteParameter taxCGSTParam = command.CreateParameter();
                                taxCGSTParam.ParameterName = "@CGST";
                                taxCGSTParam.Value = salesTemplateGstLedgerSettings.CGST;
                                command.Parameters.Add(taxCGSTParam);

                                SQLiteParameter taxIGSTParam = command.CreateParameter();
                                taxIGSTParam.ParameterName = "@IGST";
                                taxIGSTParam.Value = salesTemplateGstLedgerSettings.IGST;
                                command.Parameters.Add(taxIGSTParam);

                                SQLiteParameter createdByParam = command.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                createdByParam.Value = userName;
                                command.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = command.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                createdDateParam.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParam);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding SalesTemplate b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Writes the main settings first and the ledger settings second, each on its own
        /// connection. If the second step throws, the rows from the first stay saved, and the error
        /// is logged by the inner method and again here before it is rethrown. This only appends,
        /// so replacing settings means calling DeleteSalesTemplateSettings first; otherwise the
        /// readers return old and new rows together.
        /// </summary>
        public void AddSalesTemplateSettings(List<SalesTemplateSettings> salesTemplateSettingsList, List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                AddSalesTemplateSettings(salesTemplateSettingsList, userName);
                AddSalesTemplateGstLedgerSettings(salesTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding Sales Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Creates both tables first so the DELETE statements cannot fail on a fresh file, then
        /// removes every row of both; the file and the empty tables remain.
        /// </summary>
        public void DeleteSalesTemplateSettings()
        {
            try
            {
                CreateSalesTemplateSettingsTable();
                CreateSalesTemplateGstLedgerSettingsTable();

                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // Both deletes run on one connection without a transaction, so if the
                        // second one throws, the main table is already empty.
                        command.CommandText = "DELETE FROM SalesTemplateSettings";
                        command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM SalesTemplateGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns every ledger row sorted by TaxRate as text; an empty table gives an empty list,
        /// not null.
        /// </summary>
        public List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList = new List<SalesTemplateGstLedgerSettings>();

                // Creating the table first means a fresh file returns an empty list instead of a
                // missing-table error.
                CreateSalesTemplateGstLedgerSettingsTable();

                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate " +
                            "FROM SalesTemplateGstLedgerSettings ORDER BY TaxRate";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    SalesTemplateGstLedgerSettings salesTemplateGstLedgerSettings = new SalesTemplateGstLedgerSettings();
                                    // A row saved with a null property is read back with null there.
                                    salesTemplateGstLedgerSettings.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    salesTemplateGstLedgerSettings.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    salesTemplateGstLedgerSettings.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    salesTemplateGstLedgerSettings.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    salesTemplateGstLedgerSettings.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // Text that does not parse leaves createdDate at
                                    // DateTime.MinValue instead of throwing.
                                    DateTime.TryParse(reader.GetString(5), out DateTime createdDate);
                                    salesTemplateGstLedgerSettings.CreatedDate = createdDate;
                                    salesTemplateGstLedgerSettingsList.Add(salesTemplateGstLedgerSettings);
                                }
                            }
                        }
                    }
                }

                return salesTemplateGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Sales Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns every main settings row sorted by State in descending order. SQLite sorts NULL
        /// below any text, so rows with no state come last: "Maharashtra", "Gujarat" and a null
        /// state come back in that order.
        /// </summary>
        public List<SalesTemplateSettings> GetSalesTemplateSettings()
        {
            try
            {
                List<SalesTemplateSettings> salesTemplateSettingsList = new List<SalesTemplateSettings>();

                // Creates the table first so a fresh file reads as empty.
                CreateSalesTemplateSettingsTable();

                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, " +
                            "ShippingExpenseLedgerName, CessLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, " +
                            "SGST, CGST, IGST, CreatedBy, CreatedDate " +
                            "FROM SalesTemplateSettings ORDER BY State DESC";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    SalesTemplateSettings salesTemplateSettings = new SalesTemplateSettings();
                                    // The four flags are read with GetBoolean directly; only the
                                    // text columns below turn SQL NULL into null.
                                    salesTemplateSettings.IsCommonCustomer = reader.GetBoolean(0);
                                    salesTemplateSettings.IsAccountingWithInventory = reader.GetBoolean(1);
                                    salesTemplateSettings.IsCommonSalesLedger = reader.GetBoolean(2);
                                    salesTemplateSettings.IsCommonGstLedger = reader.GetBoolean(3);
                                    salesTemplateSettings.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    salesTemplateSettings.CessLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    // Column 6 is the State column and fills StateName, the
                                    // reverse of the mapping used on insert.
                                    salesTemplateSettings.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    salesTemplateSettings.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    salesTemplateSettings.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    salesTemplateSettings.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    salesTemplateSettings.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    salesTemplateSettings.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    salesTemplateSettings.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    salesTemplateSettings.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    salesTemplateSettings.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    // As in the ledger reader, unparsable text gives
                                    // DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(15), out DateTime createdDate);
                                    salesTemplateSettings.CreatedDate = createdDate;
                                    salesTemplateSettingsList.Add(salesTemplateSettings);
                                }
                            }
                        }
                    }
                }

                // Empty list when the table has no rows; never null.
                return salesTemplateSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
