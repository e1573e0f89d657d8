/*
 * Stores a company's Amazon vendor settings in two SQLite tables inside one per-company database.
 * AmazonVendorSettings holds four flags plus state, tax rate, voucher type, customer, sales ledger
 * and SGST, CGST and IGST names, while AmazonVendorGstLedgerSettings holds SGST, CGST and IGST
 * names per tax rate. The constructor only fixes the database path. Every other method opens its
 * own connection, and each path that touches a table first calls a private create-table helper so
 * it works on a new database. The single public add writes the settings rows and then the GST
 * ledger rows, the two get methods read one table each, and delete empties both.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using BusinessEntity.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonVendorSettingDl : IAmazonVendorSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only by the constructor; each method and helper opens its own connection from this
        /// string.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Uses the PririRaApp\LocalDb\Tally\&lt;companyId&gt; folder layout under application
        /// data, creating any missing folder, and points at AmazonSettingVendor.db inside it, so
        /// both vendor tables share one database per company.
        /// </summary>
        public AmazonVendorSettingDl(Guid companyId)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally"));
            }
            var companyPath = Path.Combine(appData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyPath))
            {
                Directory.CreateDirectory(companyPath);
            }

            var path = Path.Combine(companyPath, "AmazonSettingVendor.db");
            // FailIfMissing=false lets the first Open create the database, and the quoted path
            // keeps spaces in the profile folder inside the Data Source value.
            localDbConnectionString = string.Format("Data Source=\"" + path + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Because of IF NOT EXISTS this does nothing once the table exists, so the add, get and
        /// delete paths can call it on every use. It opens and disposes its own connection, apart
        /// from the one the caller opens next.
        /// </summary>
        private void CreateAmazonVendorSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // The table has no key or uniqueness rule, so repeated adds store
                        // duplicate rows rather than updating existing ones.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonVendorSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazon Vendor settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Ensures the GST ledger table exists on its own connection, so the ledger add, get and
        /// delete paths never meet a missing table.
        /// </summary>
        private void CreateAmazonVendorGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonVendorGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating amazon Vendor settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Private overload called only from the public three-argument AddAmazonVendorSettings. It
        /// ensures the table, then appends one row per item, each with userName and the local time
        /// of its insert; a null list inserts nothing.
        /// </summary>
        private void AddAmazonVendorSettings(List<AmazonSettings> amazonSettings, string userName)
        {
            try
            {
                CreateAmazonVendorSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        if (amazonSettings != null)
                        {
                            foreach (AmazonSettings amazonSetting in amazonSettings)
                            {
                                // The command is reused for every row; clearing the parameters
                                // first keeps the earlier row's values out of this insert.
                                sqlCommand.CommandText = "INSERT INTO AmazonVendorSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                sqlCommand.Parameters.Clear();
                                var paramIsCommonCustomer = sqlCommand.CreateParameter();
                                paramIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                paramIsCommonCustomer.Value = amazonSetting.IsCommonCustomer;
                                sqlCommand.Parameters.Add(paramIsCommonCustomer);

                                var paramIsAccountingWithInventory = sqlCommand.CreateParameter();
                                paramIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                paramIsAccountingWithInventory.Value = amazonSetting.IsAccountingWithInventory;
                                sqlCommand.Parameters.Add(paramIsAccountingWithInventory);

                                var paramIsCommonSalesLedger = sqlCommand.CreateParameter();
                                paramIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                paramIsCommonSalesLedger.Value = amazonSetting.IsCommonSalesLedger;
                                sqlCommand.Parameters.Add(paramIsCommonSalesLedger);

                                var paramIsCommonGstLedger = sqlCommand.CreateParameter();
                                paramIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                paramIsCommonGstLedger.Value = amazonSetting.IsCommonGstLedger;
                                sqlCommand.Parameters.Add(paramIsCommonGstLedger);

                                var paramState = sqlCommand.CreateParameter();
                                paramState.ParameterName = "@State";
                                // The entity's StateName is written to the State column, which
                                // GetAmazonVendorSettings reads back at index 4.
                                paramState.Value = amazonSetting.StateName;
                                sqlCommand.Parameters.Add(paramState);

                                var paramTaxRate = sqlCommand.CreateParameter();
                                paramTaxRate.ParameterName = "@TaxRate";
                                paramTaxRate.Value = amazonSetting.TaxRate;
                                sqlCommand.Parameters.Add(paramTaxRate);

                                var paramVoucherType = sqlCommand.CreateParameter();
                                paramVoucherType.ParameterName = "@VoucherType";
                                paramVoucherType.Value = amazonSetting.VoucherType;
                                sqlCommand.Parameters.Add(paramVoucherType);

                                var paramCustomerName = sqlCommand.CreateParameter();
                                paramCustomerName.ParameterName = "@CustomerName";
                                paramCustomerName.Value = amazonSetting.CustomerName;
                                sqlCommand.Parameters.Add(paramCustomerName);

                                var paramSalesLedger = sqlCommand.CreateParameter();
                                paramSalesLedger.ParameterName = "@SalesLedger";
                                paramSalesLedger.Value = amazonSetting.SalesLedger;
                                sqlCommand.Parameters.Add(paramSalesLedger);

                                var paramSGST = sqlCommand.CreateParameter();
                                paramSGST.ParameterName = "@SGST";
                                paramSGST.Value = amazonSetting.SGST;
                                sqlCommand.Parameters.Add(paramSGST);

                                var paramCGST = sqlCommand.CreateParameter();
                                paramCGST.ParameterName = "@CGST";
                                paramCGST.Value = amazonSetting.CGST;
                                sqlCommand.Parameters.Add(paramCGST);

                                var paramIGST = sqlCommand.CreateParameter();
                                paramIGST.ParameterName = "@IGST";
                                paramIGST.Value = amazonSetting.IGST;
                                sqlCommand.Parameters.Add(paramIGST);

                                var paramCreatedBy = sqlCommand.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;
                                sqlCommand.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = sqlCommand.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                paramCreatedDate.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(paramCreatedDate);

                                // No transaction wraps the loop, so each row commits alone; if a
                                // later row fails, the earlier rows stay in the table.
                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon Vendor settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Private overload for the GST ledger table. It stores one row per entry with TaxRate and
        /// the three ledger names, stamped with userName and the local time; a null list only
        /// ensures the table.
        /// </summary>
        private void AddAmazonVendorGstLedgerSettings(List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                CreateAmazonVendorGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        if (AmazonGstLedgerSettings != null)
                        {
                            foreach (var gstLedgerSettings in AmazonGstLedgerSettings)
                            {
                                // Same reuse pattern as the settings insert: one command, with its
                                // parameters cleared before each row.
                                sqlCommand.CommandText = "INSERT INTO AmazonVendorGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                sqlCommand.Parameters.Clear();

                                var paramTaxRate = sqlCommand.CreateParameter();
                                paramTaxRate.ParameterName = "@TaxRate";
                                paramTaxRate.Value = gstLedgerSettings.TaxRate;
                                sqlCommand.Parameters.Add(paramTaxRate);

                                var paramSGST = sqlCommand.CreateParameter();
                                paramSGST.ParameterName = "@SGST";
                                paramSGST.Value = gstLedgerSettings.SGST;
                                sqlCommand.Parameters.Add(paramSGST);

                                var paramCGST = sqlCommand.CreateParameter();
                                paramCGST.ParameterName = "@CGST";
                                paramCGST.Value = gstLedgerSettings.CGST;
                                sqlCommand.Parameters.Add(paramCGST);

                                var paramIGST = sqlCommand.CreateParameter();
                                paramIGST.ParameterName = "@IGST";
                                paramIGST.Value = gstLedgerSettings.IGST;
                                sqlCommand.Parameters.Add(paramIGST);

                                var paramCreatedBy = sqlCommand.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;
                                sqlCommand.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = sqlCommand.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                paramCreatedDate.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(paramCreatedDate);

                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon Vendor settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the settings rows first and the GST ledger rows second, on separate connections
        /// with no shared transaction, so if the ledger insert fails the settings rows already
        /// written stay. Both lists are appended to existing rows, so replacing the stored
        /// configuration means calling DeleteAmazonVendorSettings first. A failure inside either
        /// helper is logged there and logged again here before the rethrow.
        /// </summary>
        public void AddAmazonVendorSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                AddAmazonVendorSettings(amazonSettings, userName);
                AddAmazonVendorGstLedgerSettings(AmazonGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon setting Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Ensures the table, then turns each row into an AmazonSettings by column position. An
        /// empty or newly created table yields an empty list, and with no ORDER BY the row order
        /// isn't guaranteed.
        /// </summary>
        public List<AmazonSettings> GetAmazonVendorSettings()
        {
            try
            {
                List<AmazonSettings> amazonSettings = new List<AmazonSettings>();

                CreateAmazonVendorSettingsTable();
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonVendorSettings";
                        using (SQLiteDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            if (sqlDataReader.HasRows)
                            {
                                while (sqlDataReader.Read())
                                {
                                    AmazonSettings amazonSetting = new AmazonSettings();
                                    // Indexes 0 to 3 are the flag columns in SELECT order; every
                                    // index below follows the SELECT list, so changing that list
                                    // means renumbering each read.
                                    amazonSetting.IsCommonCustomer = sqlDataReader.GetBoolean(0);
                                    amazonSetting.IsAccountingWithInventory = sqlDataReader.GetBoolean(1);
                                    amazonSetting.IsCommonSalesLedger = sqlDataReader.GetBoolean(2);
                                    amazonSetting.IsCommonGstLedger = sqlDataReader.GetBoolean(3);
                                    amazonSetting.StateName = sqlDataReader.IsDBNull(4) ? null : sqlDataReader.GetString(4);
                                    amazonSetting.TaxRate = sqlDataReader.IsDBNull(5) ? null : sqlDataReader.GetString(5);
                                    amazonSetting.VoucherType = sqlDataReader.IsDBNull(6) ? null : sqlDataReader.GetString(6);
                                    amazonSetting.CustomerName = sqlDataReader.IsDBNull(7) ? null : sqlDataReader.GetString(7);
                                    amazonSetting.SalesLedger = sqlDataReader.IsDBNull(8) ? null : sqlDataReader.GetString(8);
                                    amazonSetting.SGST = sqlDataReader.IsDBNull(9) ? null : sqlDataReader.GetString(9);
                                    amazonSetting.CGST = sqlDataReader.IsDBNull(10) ? null : sqlDataReader.GetString(10);
                                    amazonSetting.IGST = sqlDataReader.IsDBNull(11) ? null : sqlDataReader.GetString(11);
                                    amazonSetting.CreatedBy = sqlDataReader.IsDBNull(12) ? null : sqlDataReader.GetString(12);
                                    // Index 13 is CreatedDate, read as text; text that doesn't
                                    // parse leaves createdDate at DateTime.MinValue instead of
                                    // throwing.
                                    DateTime.TryParse(sqlDataReader.GetString(13), out DateTime createdDate);
                                    amazonSetting.CreatedDate = createdDate;

                                    amazonSettings.Add(amazonSetting);
                                }
                            }
                        }
                    }
                }

                return amazonSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon settings Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Ensures the GST ledger table, then returns one AmazonGstLedgerSettings per row, in no
        /// guaranteed order, or an empty list when there are no rows.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> amazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();

                CreateAmazonVendorGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonVendorGstLedgerSettings";
                        using (SQLiteDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            if (sqlDataReader.HasRows)
                            {
                                while (sqlDataReader.Read())
                                {
                                    AmazonGstLedgerSettings gstLedgerSetting = new AmazonGstLedgerSettings();
                                    // Column positions follow the SELECT above: TaxRate 0, SGST 1,
                                    // CGST 2, IGST 3, CreatedBy 4, CreatedDate 5; a null text
                                    // value becomes a null property.
                                    gstLedgerSetting.TaxRate = sqlDataReader.IsDBNull(0) ? null : sqlDataReader.GetString(0);
                                    gstLedgerSetting.SGST = sqlDataReader.IsDBNull(1) ? null : sqlDataReader.GetString(1);
                                    gstLedgerSetting.CGST = sqlDataReader.IsDBNull(2) ? null : sqlDataReader.GetString(2);
                                    gstLedgerSetting.IGST = sqlDataReader.IsDBNull(3) ? null : sqlDataReader.GetString(3);
                                    gstLedgerSetting.CreatedBy = sqlDataReader.IsDBNull(4) ? null : sqlDataReader.GetString(4);
                                    DateTime.TryParse(sqlDataReader.GetString(5), out DateTime createdDate);
                                    gstLedgerSetting.CreatedDate = createdDate;

                                    amazonGstLedgerSettings.Add(gstLedgerSetting);
                                }
                            }
                        }
                    }
                }

                return amazonGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon gst ledger settings Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears both tables for this company. Both tables are ensured first so neither DELETE
        /// fails on a new database.
        /// </summary>
        public void DeleteAmazonVendorSettings()
        {
            try
            {
                CreateAmazonVendorSettingsTable();
                CreateAmazonVendorGstLedgerSettingsTable();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "DELETE FROM AmazonVendorSettings";
                        sqlCommand.ExecuteNonQuery();

                        // This runs as a separate statement with no transaction, so if it fails
                        // the settings table above is already empty while the ledger rows remain.
                        sqlCommand.CommandText = "DELETE FROM AmazonVendorGstLedgerSettings";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon setting Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
