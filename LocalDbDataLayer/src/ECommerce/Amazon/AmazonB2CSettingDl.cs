/*
 * Keeps a company's B2C settings rows and their GST ledger rows in one SQLite file per company
 * under the current user's application data folder. The constructor creates the folders and builds
 * the connection string, and every method creates the table it needs on first use. Every method
 * opens its own short-lived connection and first runs the matching CREATE TABLE IF NOT EXISTS, so
 * calls may come in any order on a brand-new file. AddAmazonB2CSettings appends the settings rows
 * and then the ledger rows, the two readers return each table as a fresh list, and
 * DeleteAmazonB2CSettings empties both tables. Failures are logged with full detail and then
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using Utility;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    /// <summary>
    /// Holds no open connection between calls, only the connection string built once for one
    /// company, so one instance can serve any number of calls on the same file.
    /// </summary>
    public class AmazonB2CSettingDl : IAmazonB2CSettingDl
    {
        /// <summary>
        /// The logger is named after this class through reflection, so log entries carry this
        /// type's full name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and read by every method, so all calls on one instance work
        /// on the same company's database file.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// companyId picks the subfolder, so two companies never share a database file; a Guid's
        /// ToString gives its 36-character hyphenated form, which becomes the folder name.
        /// </summary>
        public AmazonB2CSettingDl(Guid companyId)
        {
            // The folder belongs to the current user, so each user account keeps its own copy of
            // these settings.
            var localDbFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Directory.CreateDirectory also makes any missing parent folders, so when absent this
            // call builds the whole fixed three-level folder chain at once.
            if (!Directory.Exists(Path.Combine(localDbFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDbFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            var localDbLocation = Path.Combine(localDbFolderPath, "PririRaApp", "LocalDb", "Tally",
              companyId.ToString());
            // The company folder must exist before any connection opens, because SQLite can create
            // a missing database file but not a missing folder.
            if (!Directory.Exists(localDbLocation))
            {
                Directory.CreateDirectory(localDbLocation);
            }

            // Both tables live in this single file.
            var datapath = Path.Combine(localDbLocation, "AmazonSettingB2C.db");
            // The path is quoted because it may contain spaces. Pooling=false means disposing a
            // connection really closes the file; FailIfMissing=false lets the first Open create an
            // empty database; BinaryGUID=False stores any Guid values as text rather than 16-byte
            // blobs.
            localDbConnectionString = string.Format("Data Source=\"{0}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", datapath);
        }

        /// <summary>
        /// Create local db Setting table
        /// </summary>
        private void CreateAmazonB2CSettingsTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    // Because FailIfMissing is false, opening here on a new company creates its
                    // database file.
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // IF NOT EXISTS makes the statement harmless to repeat, so callers run it
                        // before every read, write or delete without checking first. The columns
                        // have no key or constraint, so identical rows can be stored more than
                        // once, and TaxRate and the three ledger columns are TEXT, so their values
                        // round-trip as strings.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2CSettings" +
                                              "(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, " +
                                              "IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, " +
                                              "ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, " +
                                              "State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, " +
                                              "SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, " +
                                              "CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while creating amazon B2C settings table. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                // A bare throw keeps the original stack trace; outer methods that also catch it
                // will log the same exception again.
                throw;
            }
        }

        /// <summary>
        /// Create local GST table
        /// </summary>
        private void CreateAmazonB2CGstLedgerSettingsTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // Holds one row for each AmazonGstLedgerSettings item passed to the add
                        // method, with the same tax and ledger columns the settings table also
                        // carries.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2CGstLedgerSettings" +
                                              "(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // This message shares its wording with the settings-table message, so the
                // exception detail, not the text, shows which table failed.
                _logger.Error("Exception while creating amazon B2C settings table. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Called only by the public AddAmazonB2CSettings. It appends one row per list item and
        /// never removes existing rows, so saving the same list twice stores each setting twice.
        /// </summary>
        private void AddAmazonB2CSettings(List<AmazonSettings> amazonSettings, string userName)
        {
            try
            {
                // Ensures the table exists on a fresh file; without it the INSERT would fail with
                // a missing-table error.
                CreateAmazonB2CSettingsTable();
                // One connection serves the whole loop and no transaction wraps it, so rows
                // inserted before a failing item stay in the table when the exception propagates.
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // A null list inserts nothing and is not an error; an empty list likewise
                        // writes no rows, though the table has still been created above.
                        if (amazonSettings != null)
                        {
                            foreach (AmazonSettings amazonSetting in amazonSettings)
                            {
                                // Values are bound as parameters, so quotes in ledger or customer
                                // names are stored literally. The column list must match the
                                // VALUES list position by position.
                                command.CommandText = "INSERT INTO AmazonB2CSettings" +
                                "(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, " +
                                "IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, " +
                                "State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, " +
                                "CreatedBy, CreatedDate) " +
                                "VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, " +
                                "@IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, " +
                                "@State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, " +
                                "@CreatedBy, @CreatedDate)";
                                // The command object is reused for every item, and clearing drops
                                // the previous item's bindings so each row binds only its own
                                // sixteen values.
                                command.Parameters.Clear();

                                // The four flags go into BOOLEAN columns and are read back with
                                // GetBoolean at positions 0 to 3 in GetAmazonB2CSettings.
                                SQLiteParameter IsCommonCustomerParam = command.CreateParameter();
                                IsCommonCustomerParam.ParameterName = "@IsCommonCustomer";
                                IsCommonCustomerParam.Value = amazonSetting.IsCommonCustomer;
                                command.Parameters.Add(IsCommonCustomerParam);

                                SQLiteParameter IsAccountingWithInventoryParam = command.CreateParameter();
                                IsAccountingWithInventoryParam.ParameterName = "@IsAccountingWithInventory";
                                IsAccountingWithInventoryParam.Value = amazonSetting.IsAccountingWithInventory;
                                command.Parameters.Add(IsAccountingWithInventoryParam);

                                SQLiteParameter IsCommonSalesLedgerParam = command.CreateParameter();
                                IsCommonSalesLedgerParam.ParameterName = "@IsCommonSalesLedger";
                                IsCommonSalesLedgerParam.Value = amazonSetting.IsCommonSalesLedger;
                                command.Parameters.Add(IsCommonSalesLedgerParam);

                                SQLiteParameter IsCommonGstLedgerParam = command.CreateParameter();
                                IsCommonGstLedgerParam.ParameterName = "@IsCommonGstLedger";
                                IsCommonGstLedgerParam.Value = amazonSetting.IsCommonGstLedger;
                                command.Parameters.Add(IsCommonGstLedgerParam);

                                SQLiteParameter ShippingExpenseLedgerNameParam = command.CreateParameter();
                                ShippingExpenseLedgerNameParam.ParameterName = "@ShippingExpenseLedgerName";
                                ShippingExpenseLedgerNameParam.Value = amazonSetting.ShippingExpenseLedgerName;
                                command.Parameters.Add(ShippingExpenseLedgerNameParam);

                                SQLiteParameter GiftWrapExpenseLedgerNameParam = command.CreateParameter();
                                GiftWrapExpenseLedgerNameParam.ParameterName = "@GiftWrapExpenseLedgerName";
                                GiftWrapExpenseLedgerNameParam.Value = amazonSetting.GiftWrapExpenseLedgerName;
                                command.Parameters.Add(GiftWrapExpenseLedgerNameParam);

                                SQLiteParameter StateParam = command.CreateParameter();
                                StateParam.ParameterName = "@State";
                                // The entity's StateName property is stored in the State column;
                                // GetAmazonB2CSettings maps column 6 back to StateName.
                                StateParam.Value = amazonSetting.StateName;
                                command.Parameters.Add(StateParam);

                                SQLiteParameter TaxRateParam = command.CreateParameter();
                                TaxRateParam.ParameterName = "@TaxRate";
                                // TaxRate goes as-is into a TEXT column and is read back with
                                // GetString at position 7.
                                TaxRateParam.Value = amazonSetting.TaxRate;
                                command.Parameters.Add(TaxRateParam);

                                SQLiteParameter VoucherTypeParam = command.CreateParameter();
                                VoucherTypeParam.ParameterName = "@VoucherType";
                                VoucherTypeParam.Value = amazonSetting.VoucherType;
                                command.Parameters.Add(VoucherTypeParam);

                                SQLiteParameter CustomerNameParam = command.CreateParameter();
                                CustomerNameParam.ParameterName = "@CustomerName";
                                CustomerNameParam.Value = amazonSetting.CustomerName;
                                command.Parameters.Add(CustomerNameParam);

                                SQLiteParameter SalesLedgerParam = command.CreateParameter();
                                SalesLedgerParam.ParameterName = "@SalesLedger";
                                SalesLedgerParam.Value = amazonSetting.SalesLedger;
                                command.Parameters.Add(SalesLedgerParam);

                                SQLiteParameter SGSTParam = command.CreateParameter();
                                SGSTParam.ParameterName = "@SGST";
                                SGSTParam.Value = amazonSetting.SGST;
                                command.Parameters.Add(SGSTParam);

                                SQLiteParameter CGSTParam = command.CreateParameter();
                                CGSTParam.ParameterName = "@CGST";
                                CGSTParam.Value = amazonSetting.CGST;
                                command.Parameters.Add(CGSTParam);

                                SQLiteParameter IGSTParam = command.CreateParameter();
                                IGSTParam.ParameterName = "@IGST";
                                IGSTParam.Value = amazonSetting.IGST;
                                command.Parameters.Add(IGSTParam);

                                SQLiteParameter createdByParam = command.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                // Every row from one call gets the same userName, whatever
                                // CreatedBy value the items themselves carry.
                                createdByParam.Value = userName;
                                command.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = command.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // DateTime.Now is taken per row in local time, so rows from one
                                // call may differ slightly; the readers rebuild it by parsing the
                                // column text with DateTime.TryParse.
                                createdDateParam.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParam);

                                // One INSERT runs per item, each committing on its own in SQLite's
                                // autocommit mode, so the loop's cost grows with the number of
                                // items.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This entry is followed by a second one from the public AddAmazonB2CSettings,
                // which catches the same rethrown exception.
                _logger.Error("Exception while adding amazon B2C settings. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as the settings overload but for the six-column ledger table.
        /// It runs only after the settings rows are written, so a failure here leaves those rows in
        /// place.
        /// </summary>
        private void AddAmazonB2CGstLedgerSettings(List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // Creates only the ledger table; the settings table was already ensured by the
                // earlier call in the public method.
                CreateAmazonB2CGstLedgerSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // A null list is skipped quietly, so a caller may save settings without
                        // any ledger rows.
                        if (AmazonGstLedgerSettings != null)
                        {
                            foreach (AmazonGstLedgerSettings amazonSetting in AmazonGstLedgerSettings)
                            {
                                command.CommandText = "INSERT INTO AmazonB2CGstLedgerSettings" +
                                "(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) " +
                                "VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Drops the six bindings left from the previous item before
                                // binding the next one.
                                command.Parameters.Clear();

                                SQLiteParameter TaxRateParam = command.CreateParameter();
                                TaxRateParam.ParameterName = "@TaxRate";
                                TaxRateParam.Value = amazonSetting.TaxRate;
                                command.Parameters.Add(TaxRateParam);

                                SQLiteParameter SGSTParam = command.CreateParameter();
                                SGSTParam.ParameterName = "@SGST";
                                SGSTParam.Value = amazonSetting.SGST;
                                command.Parameters.Add(SGSTParam);

                                SQLiteParameter CGSTParam = command.CreateParameter();
                                CGSTParam.ParameterName = "@CGST";
                                CGSTParam.Value = amazonSetting.CGST;
                                command.Parameters.Add(CGSTParam);

                                SQLiteParameter IGSTParam = command.CreateParameter();
                                IGSTParam.ParameterName = "@IGST";
                                IGSTParam.Value = amazonSetting.IGST;
                                command.Parameters.Add(IGSTParam);

                                SQLiteParameter createdByParam = command.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                // As with the settings rows, CreatedBy comes from userName, not
                                // from the item.
                                createdByParam.Value = userName;
                                command.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = command.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                createdDateParam.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParam);

                                // Rows are appended, and existing ledger rows with the same
                                // TaxRate are not replaced, so duplicates build up unless
                                // DeleteAmazonB2CSettings runs first.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding amazon B2C settings. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Add amazon B2C Settings
        /// </summary>
        /// <param name="amazonSettings"></param>
        /// <param name="AmazonGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2CSettings(List<AmazonSettings> amazonSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            // Settings rows are written first and ledger rows second, on separate connections. The
            // two writes are not atomic together, so if the second fails the settings rows stay
            // committed.
            try
            {
                AddAmazonB2CSettings(amazonSettings, userName);
                AddAmazonB2CGstLedgerSettings(AmazonGstLedgerSettings, userName);
            }
            catch (Exception e)
            {
                // The failing private overload has already logged this exception, so this adds a
                // second entry before rethrowing.
                _logger.Error("Exception while adding amazon setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Get Amazon B2C Settings
        /// </summary>
        /// <returns>Amazon B2C Settings</returns>
        public List<AmazonSettings> GetAmazonB2CSettings()
        {
            try
            {
                // The list is created up front, so an empty table yields an empty list, never
                // null.
                List<AmazonSettings> lstAmazonSettings = new List<AmazonSettings>();
                // On a fresh file this creates the empty table, so the read returns zero rows
                // rather than failing.
                CreateAmazonB2CSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The column order in this SELECT fixes the ordinals used below: 0 to 3
                        // are flags, 4 to 14 are text and 15 is the creation date, so adding or
                        // moving a column means shifting every index. With no ORDER BY, rows come
                        // back in SQLite's scan order.
                        command.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, " +
                                              "IsCommonSalesLedger, IsCommonGstLedger, " +
                                              "ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, " +
                                              " State, TaxRate, VoucherType, CustomerName, SalesLedger, " +
                                              "SGST, CGST, IGST, CreatedBy, CreatedDate " +
                                              "FROM AmazonB2CSettings";
                        using (SQLiteDataReader sqlLiteReader = command.ExecuteReader())
                        {
                            // With no rows the loop is skipped and the empty list is returned.
                            if (sqlLiteReader.HasRows)
                            {
                                while (sqlLiteReader.Read())
                                {
                                    AmazonSettings amazonSetting = new AmazonSettings();
                                    // The four flag columns are read without a null check, unlike
                                    // the text columns below.
                                    amazonSetting.IsCommonCustomer = sqlLiteReader.GetBoolean(0);
                                    amazonSetting.IsAccountingWithInventory = sqlLiteReader.GetBoolean(1);
                                    amazonSetting.IsCommonSalesLedger = sqlLiteReader.GetBoolean(2);
                                    amazonSetting.IsCommonGstLedger = sqlLiteReader.GetBoolean(3);
                                    // A text column stored as NULL is read back as null.
                                    amazonSetting.ShippingExpenseLedgerName = sqlLiteReader.IsDBNull(4) ? null : sqlLiteReader.GetString(4);
                                    amazonSetting.GiftWrapExpenseLedgerName = sqlLiteReader.IsDBNull(5) ? null : sqlLiteReader.GetString(5);
                                    // The column is State in the table but StateName on the
                                    // entity.
                                    amazonSetting.StateName = sqlLiteReader.IsDBNull(6) ? null : sqlLiteReader.GetString(6);
                                    amazonSetting.TaxRate = sqlLiteReader.IsDBNull(7) ? null : sqlLiteReader.GetString(7);
                                    amazonSetting.VoucherType = sqlLiteReader.IsDBNull(8) ? null : sqlLiteReader.GetString(8);
                                    amazonSetting.CustomerName = sqlLiteReader.IsDBNull(9) ? null : sqlLiteReader.GetString(9);
                                    amazonSetting.SalesLedger = sqlLiteReader.IsDBNull(10) ? null : sqlLiteReader.GetString(10);
                                    amazonSetting.SGST = sqlLiteReader.IsDBNull(11) ? null : sqlLiteReader.GetString(11);
                                    amazonSetting.CGST = sqlLiteReader.IsDBNull(12) ? null : sqlLiteReader.GetString(12);
                                    amazonSetting.IGST = sqlLiteReader.IsDBNull(13) ? null : sqlLiteReader.GetString(13);
                                    // CreatedBy holds the userName passed when the row was added.
                                    amazonSetting.CreatedBy = sqlLiteReader.IsDBNull(14) ? null : sqlLiteReader.GetString(14);
                                    DateTime createdDate;
                                    // The result of TryParse is ignored; text that does not parse
                                    // leaves createdDate as DateTime.MinValue instead of throwing.
                                    // Parsing uses the current culture.
                                    DateTime.TryParse(sqlLiteReader.GetString(15), out createdDate);
                                    // The value is assigned whether or not parsing succeeded, so
                                    // DateTime.MinValue stands for an unreadable date.
                                    amazonSetting.CreatedDate = createdDate;

                                    lstAmazonSettings.Add(amazonSetting);
                                }
                            }
                        }
                    }
                }
                // Returned after the reader and connection are disposed, so the list holds plain
                // objects with no tie to the database.
                return lstAmazonSettings;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting amazon settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Get Amazon B2C Gst Settings
        /// </summary>
        /// <returns>Amazon B2C Gst Settings</returns>
        public List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> lstAmazonSettings = new List<AmazonGstLedgerSettings>();
                // Ensures the ledger table exists, so a fresh file reads as empty instead of
                // failing.
                CreateAmazonB2CGstLedgerSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The ordinals below follow this order: 0 is TaxRate, 1 to 3 the three
                        // ledger columns, 4 CreatedBy and 5 CreatedDate.
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate " +
                                              "FROM AmazonB2CGstLedgerSettings";
                        using (SQLiteDataReader sqlLiteReader = command.ExecuteReader())
                        {
                            if (sqlLiteReader.HasRows)
                            {
                                while (sqlLiteReader.Read())
                                {
                                    AmazonGstLedgerSettings amazonSetting = new AmazonGstLedgerSettings();
                                    // As in the settings reader, NULL text becomes null on the
                                    // entity.
                                    amazonSetting.TaxRate = sqlLiteReader.IsDBNull(0) ? null : sqlLiteReader.GetString(0);
                                    amazonSetting.SGST = sqlLiteReader.IsDBNull(1) ? null : sqlLiteReader.GetString(1);
                                    amazonSetting.CGST = sqlLiteReader.IsDBNull(2) ? null : sqlLiteReader.GetString(2);
                                    amazonSetting.IGST = sqlLiteReader.IsDBNull(3) ? null : sqlLiteReader.GetString(3);
                                    amazonSetting.CreatedBy = sqlLiteReader.IsDBNull(4) ? null : sqlLiteReader.GetString(4);
                                    DateTime createdDate;
                                    // As above, an unparsable date leaves DateTime.MinValue in
                                    // place.
                                    DateTime.TryParse(sqlLiteReader.GetString(5), out createdDate);
                                    amazonSetting.CreatedDate = createdDate;

                                    lstAmazonSettings.Add(amazonSetting);
                                }
                            }
                        }
                    }
                }
                // An empty table gives an empty list; row order is SQLite's scan order, since
                // there is no ORDER BY.
                return lstAmazonSettings;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting amazon gst ledger settings B2C. Exception: " +
                              ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Delete Amazon B2C Settings
        /// </summary>
        public void DeleteAmazonB2CSettings()
        {
            try
            {
                // Both tables are created first so the two DELETE statements cannot fail on a
                // fresh file that lacks either table.
                CreateAmazonB2CSettingsTable();
                CreateAmazonB2CGstLedgerSettingsTable();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // DELETE with no WHERE clause removes every row but keeps the table, so
                        // later reads and adds work without creating it again.
                        command.CommandText = "DELETE FROM AmazonB2CSettings";
                        command.ExecuteNonQuery();

                        // Runs after the first delete has already committed, so if this one fails
                        // the settings rows are gone but the ledger rows remain.
                        command.CommandText = "DELETE FROM AmazonB2CGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // The table-creation methods have already logged any failure of their own before
                // this catch sees it.
                _logger.Error("Exception while deleting amazon setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
