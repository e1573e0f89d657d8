/*
 * Stores, reads and clears Jio sales-return settings in one SQLite file per company, kept under
 * the current user's application-data folder. The constructor only works out the file path and
 * connection string. Each public method opens its own short-lived connection, and before its main
 * work it runs CREATE TABLE IF NOT EXISTS for the tables it touches, so any method can be called
 * first on a new company. Saving appends general settings rows and then GST ledger rows to two
 * separate tables, so replacing the stored settings takes a call to the delete method before the
 * save. Every failure is logged and rethrown to the caller.
 */
using BusinessEntity.ECommerce.Jio;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    /// <summary>
    /// Holds no open connection between calls, only the connection string, so one instance serves
    /// any number of calls against the same company file.
    /// </summary>
    public class JioSalesReturnSettingDl : Interface.ECommerce.Jio.IJioSalesReturnSettingDl
    {
        #region Init
        /// <summary>
        /// Logger named after this class; each catch block writes the exception detail here before
        /// rethrowing.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor and read by every method to open a fresh connection.
        /// </summary>
        private string localDbConnectionString = String.Empty;

        //To create and open local database connection with jio

        /// <summary>
        /// To create and open local database connection with jio
        /// </summary>
        /// <param name="companyId"></param>
        public JioSalesReturnSettingDl(Guid companyId)
        {
            // The roaming application-data folder of the current user, so each user account keeps
            // its own copy of the settings.
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally"));
            }
            // One subfolder per company, named by the Guid's default text form (32 hex digits with
            // hyphens), so the settings of two companies never share a file.
            string localDbPath = Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbPath))
            {
                Directory.CreateDirectory(localDbPath);
            }
            // Both sales-return tables live in this single file.
            string localDbName = Path.Combine(localDbPath, "JioSalesReturnSettingFile.db");
            // FailIfMissing=false lets SQLite create an empty database file on the first Open.
            // Pooling=false makes each Dispose close the file rather than keep it in a pool.
            // BinaryGUID=False stores Guid values as text. The path sits inside double quotes so
            // spaces in the user folder do not break the connection string.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbName + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion

        #region Jio settings
        //To create jio settings table

        /// <summary>
        /// To create jio settings table
        /// </summary>
        private void CreateJioSalesReturnSettingsTable()
        {
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // IF NOT EXISTS turns every call after the first into a no-op, which is
                        // why callers run this before each read, insert or delete. An existing
                        // table is never altered, so a column added here does not reach a file
                        // that already holds the table.
                        dbCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioSalesReturnSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        dbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while creating Jio b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                // A bare throw keeps the original stack trace, and the calling method's own catch
                // logs the exception a second time.
                throw;
            }
        }

        //To create jio gst ledger settings table

        /// <summary>
        /// To create jio gst ledger settings table
        /// </summary>
        private void CreateJioSalesReturnGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // Holds a tax rate with its SGST, CGST and IGST values, one row per saved
                        // entry. The same IF NOT EXISTS rule applies: later column changes do not
                        // reach an existing table.
                        dbCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioSalesReturnGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        dbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message matches the one used for the other table, so only the logged
                // exception detail tells the two apart.
                _logger.Error("Exception while creating Jio b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To add jio settings

        /// <summary>
        /// To add jio settings
        /// </summary>
        /// <param name="JioSalesReturnSettings"></param>
        /// <param name="userName"></param>
        private void AddJioSalesReturnSettings(List<JioSalesReturnSettings> JioSalesReturnSettings, string userName)
        {
            try
            {
                //To create jio settings table
                CreateJioSalesReturnSettingsTable();

                // Opened after the table-creation call has closed its own connection, so this
                // method never holds the file through two connections at once.
                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        //To save jio settings
                        if (JioSalesReturnSettings != null)
                        {
                            // Each entry becomes one new row, and nothing is merged with existing
                            // rows, so saving the same list twice stores every row twice. No
                            // transaction is opened, so each INSERT commits on its own: if the
                            // third entry fails, the first two stay in the table.
                            foreach (var JioSales in JioSalesReturnSettings)
                            {
                                //To add settings 
                                dbCommand.CommandText = "INSERT INTO JioSalesReturnSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // One command object is reused for every row, and clearing here
                                // drops the parameters bound for the previous row before this
                                // row's are added.
                                dbCommand.Parameters.Clear();

                                SQLiteParameter IsCommonCustomer = dbCommand.CreateParameter();
                                IsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                IsCommonCustomer.Value = JioSales.IsCommonCustomer;
                                dbCommand.Parameters.Add(IsCommonCustomer);

                                SQLiteParameter IsAccountingWithInventory = dbCommand.CreateParameter();
                                IsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                IsAccountingWithInventory.Value = JioSales.IsAccountingWithInventory;
                                dbCommand.Parameters.Add(IsAccountingWithInventory);

                                SQLiteParameter IsCommonSalesLedger = dbCommand.CreateParameter();
                                IsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                IsCommonSalesLedger.Value = JioSales.IsCommonSalesLedger;
                                dbCommand.Parameters.Add(IsCommonSalesLedger);

                                SQLiteParameter IsCommonGstLedger = dbCommand.CreateParameter();
                                IsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                IsCommonGstLedger.Value = JioSales.IsCommonGstLedger;
                                dbCommand.Parameters.Add(IsCommonGstLedger);

                                SQLiteParameter ShippingExpenseLedgerName = dbCommand.CreateParameter();
                                ShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                ShippingExpenseLedgerName.Value = JioSales.ShippingExpenseLedgerName;
                                dbCommand.Parameters.Add(ShippingExpenseLedgerName);

                                SQLiteParameter state = dbCommand.CreateParameter();
                                state.ParameterName = "@State";
                                // The State column takes the entity's StateName property, and
                                // GetJioSalesReturnSettings maps it back to StateName.
                                state.Value = JioSales.StateName;
                                dbCommand.Parameters.Add(state);

                                SQLiteParameter TaxRate = dbCommand.CreateParameter();
                                TaxRate.ParameterName = "@TaxRate";
                                TaxRate.Value = JioSales.TaxRate;
                                dbCommand.Parameters.Add(TaxRate);

                                SQLiteParameter VoucherType = dbCommand.CreateParameter();
                                VoucherType.ParameterName = "@VoucherType";
                                VoucherType.Value = JioSales.VoucherType;
                                dbCommand.Parameters.Add(VoucherType);

                                SQLiteParameter CustomerName = dbCommand.CreateParameter();
                                CustomerName.ParameterName = "@CustomerName";
                                CustomerName.Value = JioSales.CustomerName;
                                dbCommand.Parameters.Add(CustomerName);

                                SQLiteParameter SalesLedger = dbCommand.CreateParameter();
                                SalesLedger.ParameterName = "@SalesLedger";
                                SalesLedger.Value = JioSales.SalesLedger;
                                dbCommand.Parameters.Add(SalesLedger);

                                SQLiteParameter SGST = dbCommand.CreateParameter();
                                SGST.ParameterName = "@SGST";
                                SGST.Value = JioSales.SGST;
                                dbCommand.Parameters.Add(SGST);

                                SQLiteParameter CGST = dbCommand.CreateParameter();
                                CGST.ParameterName = "@CGST";
                                CGST.Value = JioSales.CGST;
                                dbCommand.Parameters.Add(CGST);

                                SQLiteParameter IGST = dbCommand.CreateParameter();
                                IGST.ParameterName = "@IGST";
                                IGST.Value = JioSales.IGST;
                                dbCommand.Parameters.Add(IGST);

                                SQLiteParameter CreatedBy = dbCommand.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                // CreatedBy comes from the userName argument rather than from the
                                // entity, so all rows saved in one call share the same value.
                                CreatedBy.Value = userName;
                                dbCommand.Parameters.Add(CreatedBy);

                                SQLiteParameter CreatedDate = dbCommand.CreateParameter();
                                CreatedDate.ParameterName = "@CreatedDate";
                                // Local time, taken separately for each row, so rows saved in one
                                // call can differ slightly.
                                CreatedDate.Value = DateTime.Now;
                                dbCommand.Parameters.Add(CreatedDate);

                                dbCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while adding Jio b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To add jio gst ledger settings

        /// <summary>
        /// To add jio gst ledger settings
        /// </summary>
        /// <param name="JioSalesReturnGstLedgerSettings"></param>
        /// <param name="userName"></param>
        private void AddJioSalesReturnGstLedgerSettings(List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettings, string userName)
        {
            try
            {
                //To create jio gst ledger settings table
                CreateJioSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        //To save jio gst ledger settings
                        if (JioSalesReturnGstLedgerSettings != null)
                        {
                            // One appended row per entry, each committed on its own, as in the
                            // settings insert. A null list only creates the table.
                            foreach (var JioGst in JioSalesReturnGstLedgerSettings)
                            {
                                //To add settings 
                                dbCommand.CommandText = "INSERT INTO JioSalesReturnGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Drops the previous row's parameters from the reused command
                                // before binding this row's values.
                                dbCommand.Parameters.Clear();

                                SQLiteParameter TaxRate = dbCommand.CreateParameter();
                                TaxRate.ParameterName = "@TaxRate";
                                TaxRate.Value = JioGst.TaxRate;
                                dbCommand.Parameters.Add(TaxRate);

                                SQLiteParameter SGST = dbCommand.CreateParameter();
                                SGST.ParameterName = "@SGST";
                                SGST.Value = JioGst.SGST;
                                dbCommand.Parameters.Add(SGST);

                                SQLiteParameter CGST = dbCommand.CreateParameter();
                                CGST.ParameterName = "@CGST";
                                CGST.Value = JioGst.CGST;
                                dbCommand.Parameters.Add(CGST);

                                SQLiteParameter IGST = dbCommand.CreateParameter();
                                IGST.ParameterName = "@IGST";
                                IGST.Value = JioGst.IGST;
                                dbCommand.Parameters.Add(IGST);

                                SQLiteParameter CreatedBy = dbCommand.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                // Every GST ledger row in one call gets the same userName.
                                CreatedBy.Value = userName;
                                dbCommand.Parameters.Add(CreatedBy);

                                SQLiteParameter CreatedDate = dbCommand.CreateParameter();
                                CreatedDate.ParameterName = "@CreatedDate";
                                CreatedDate.Value = DateTime.Now;
                                dbCommand.Parameters.Add(CreatedDate);

                                dbCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while adding Jio b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To add jio b2b settings

        /// <summary>
        /// To add jio b2b settings
        /// </summary>
        /// <param name="JioSalesReturnSettings"></param>
        /// <param name="JioSalesReturnGstLedgerSettings"></param>
        /// <param name="userName"></param>
        public void AddJioSalesReturnSettings(List<JioSalesReturnSettings> JioSalesReturnSettings, List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettings, string userName)
        {
            // Settings rows are written first and GST ledger rows second. If the second step
            // throws, the settings rows are already committed and stay. Either list may be null,
            // and then its table is only created.
            try
            {
                //To add jio settings
                AddJioSalesReturnSettings(JioSalesReturnSettings, userName);

                //To add jio gst ledger settings
                AddJioSalesReturnGstLedgerSettings(JioSalesReturnGstLedgerSettings, userName);
            }
            catch (Exception Ex)
            {
                // An exception from either step is logged inside that step and logged again here
                // before it reaches the caller.
                _logger.Error("Exception while adding Jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To get jio b2b settings

        /// <summary>
        /// To get jio b2b settings
        /// </summary>
        /// <returns></returns>
        public List<JioSalesReturnSettings> GetJioSalesReturnSettings()
        {
            try
            {
                // Returned empty, never null, when the table has no rows.
                List<JioSalesReturnSettings> JioSalesReturnSettings = new List<JioSalesReturnSettings>();

                //To create jio settings table
                CreateJioSalesReturnSettingsTable();

                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // State holds text, so the descending order is by text. Rows whose State
                        // is NULL come last, because SQLite sorts NULL below every other value.
                        dbCommand.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM JioSalesReturnSettings ORDER BY State DESC";

                        using (var dbDataReader = dbCommand.ExecuteReader())
                        {
                            if (dbDataReader.HasRows)
                            {
                                while (dbDataReader.Read())
                                {
                                    var JioSales = new JioSalesReturnSettings();
                                    // GetBoolean expects a value in every column. The insert takes
                                    // each value from the entity, so a null string property is
                                    // stored as NULL and is read back here as null.
                                    JioSales.IsCommonCustomer = dbDataReader.GetBoolean(0);
                                    JioSales.IsAccountingWithInventory = dbDataReader.GetBoolean(1);
                                    JioSales.IsCommonSalesLedger = dbDataReader.GetBoolean(2);
                                    JioSales.IsCommonGstLedger = dbDataReader.GetBoolean(3);
                                    // Values are read by position, so the indexes must follow the
                                    // SELECT list: 4 is ShippingExpenseLedgerName and so on up to
                                    // 14 for CreatedDate.
                                    JioSales.ShippingExpenseLedgerName = dbDataReader.IsDBNull(4) ? null : dbDataReader.GetString(4);
                                    JioSales.StateName = dbDataReader.IsDBNull(5) ? null : dbDataReader.GetString(5);
                                    JioSales.TaxRate = dbDataReader.IsDBNull(6) ? null : dbDataReader.GetString(6);
                                    JioSales.VoucherType = dbDataReader.IsDBNull(7) ? null : dbDataReader.GetString(7);
                                    JioSales.CustomerName = dbDataReader.IsDBNull(8) ? null : dbDataReader.GetString(8);
                                    JioSales.SalesLedger = dbDataReader.IsDBNull(9) ? null : dbDataReader.GetString(9);
                                    JioSales.SGST = dbDataReader.IsDBNull(10) ? null : dbDataReader.GetString(10);
                                    JioSales.CGST = dbDataReader.IsDBNull(11) ? null : dbDataReader.GetString(11);
                                    JioSales.IGST = dbDataReader.IsDBNull(12) ? null : dbDataReader.GetString(12);
                                    JioSales.CreatedBy = dbDataReader.IsDBNull(13) ? null : dbDataReader.GetString(13);

                                    // The result of TryParse is ignored. When the stored text does
                                    // not parse, createdDate keeps default(DateTime), which is
                                    // DateTime.MinValue, and no exception is thrown.
                                    DateTime.TryParse(dbDataReader.GetString(14), out DateTime createdDate);
                                    JioSales.CreatedDate = createdDate;

                                    JioSalesReturnSettings.Add(JioSales);
                                }
                            }
                        }
                    }
                }

                return JioSalesReturnSettings;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while getting Jio settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To get jio gst ledger settings

        /// <summary>
        /// To get jio gst ledger settings
        /// </summary>
        /// <returns></returns>
        public List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings()
        {
            try
            {
                // Returned empty, never null, when the table has no rows.
                List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettings = new List<JioSalesReturnGstLedgerSettings>();

                //To create jio gst ledger settings table
                CreateJioSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // TaxRate is a TEXT column, so rows sort by text, not by number: "12",
                        // "18", "28" and "5" come back in that order, with "5" last.
                        dbCommand.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM JioSalesReturnGstLedgerSettings ORDER BY TaxRate";

                        using (var dbDataReader = dbCommand.ExecuteReader())
                        {
                            if (dbDataReader.HasRows)
                            {
                                while (dbDataReader.Read())
                                {
                                    var JioGstLedger = new JioSalesReturnGstLedgerSettings();
                                    // Indexes 0 to 5 follow the SELECT list, not the table's
                                    // column order.
                                    JioGstLedger.TaxRate = dbDataReader.IsDBNull(0) ? null : dbDataReader.GetString(0);
                                    JioGstLedger.SGST = dbDataReader.IsDBNull(1) ? null : dbDataReader.GetString(1);
                                    JioGstLedger.CGST = dbDataReader.IsDBNull(2) ? null : dbDataReader.GetString(2);
                                    JioGstLedger.IGST = dbDataReader.IsDBNull(3) ? null : dbDataReader.GetString(3);
                                    JioGstLedger.CreatedBy = dbDataReader.IsDBNull(4) ? null : dbDataReader.GetString(4);

                                    // An unparsable date leaves CreatedDate at DateTime.MinValue,
                                    // because the TryParse result is ignored.
                                    DateTime.TryParse(dbDataReader.GetString(5), out DateTime createdDate);
                                    JioGstLedger.CreatedDate = createdDate;

                                    JioSalesReturnGstLedgerSettings.Add(JioGstLedger);
                                }
                            }
                        }
                    }
                }

                return JioSalesReturnGstLedgerSettings;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while getting Jio gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To delete jio b2b settings

        /// <summary>
        /// To delete jio b2b settings
        /// </summary>
        public void DeleteJioSalesReturnSettings()
        {
            // Both tables are created before any delete, so on a company file that was never saved
            // to, the DELETE statements find their tables and run without error.
            try
            {
                //To create jio settings table
                CreateJioSalesReturnSettingsTable();

                //To create jio gst ledger settings table
                CreateJioSalesReturnGstLedgerSettingsTable();

                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        //To delete jio settings
                        dbCommand.CommandText = "DELETE FROM JioSalesReturnSettings";

                        // With no WHERE clause, every row is removed, whoever created it.
                        dbCommand.ExecuteNonQuery();

                        //To delete jio gst ledger settings
                        dbCommand.CommandText = "DELETE FROM JioSalesReturnGstLedgerSettings";

                        // The two deletes run without a transaction. If this one fails, the
                        // settings rows are already gone while the GST ledger rows remain.
                        dbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while deleting Jio setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        #endregion
    }
}
