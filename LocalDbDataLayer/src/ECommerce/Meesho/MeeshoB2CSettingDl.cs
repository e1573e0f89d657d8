/*
 * Stores and reads one company's Meesho B2C settings in a local SQLite file. The file has two
 * tables: a general settings table and a GST ledger table holding tax rate text with SGST, CGST
 * and IGST values. The constructor works out the file path under the user's application data
 * folder, creating folders as needed, and picks one of two file names depending on whether sales
 * returns are being configured. Every public method first runs CREATE TABLE IF NOT EXISTS for the
 * tables it touches, so callers need no setup step, and a new file reads back as empty lists.
 * Saving only appends rows, so callers that want to replace the stored set must call
 * DeleteMeeshoB2CSettings before adding. Each operation opens and disposes its own connection, and
 * logs then rethrows any exception.
 */
using BusinessEntity.ECommerce.Meesho;
using LocalDbDataLayer.Interface.ECommerce.Meesho;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Meesho
{
    /// <summary>
    /// One instance is bound to a single company and file choice, fixed at construction; to reach
    /// another company's settings, or the sales return file, create another instance.
    /// </summary>
    public class MeeshoB2CSettingDl : IMeeshoB2CSettingDl
    {
        /// <summary>
        /// The logger is named after the declaring class, so every entry from these methods is
        /// grouped under it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and read by every method, each of which opens a fresh
        /// connection from it.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// File name used for ordinary sales; when the constructor gets isSalesReturn = true it
        /// uses the sales return file name instead, in the same company folder.
        /// </summary>
        const string MeeshoSettingDb = "MeeshoSettingB2C.db";
        /// <summary>
        /// Constructing has file system side effects: the Tally folder and the company folder are
        /// created if absent. The database file itself is not created here; SQLite creates it on
        /// the first Open because FailIfMissing is false.
        /// </summary>
        public MeeshoB2CSettingDl(Guid companyId, bool isSalesReturn = false)
        {
            var baseDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var dataDirPath = Path.Combine(baseDir, "PririRaApp", "LocalDb", "Tally");
            // Directory.CreateDirectory also creates any missing parent folders, so a brand new
            // profile with no application folder yet still gets the full path.
            if (!Directory.Exists(Path.Combine(baseDir, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(baseDir, "PririRaApp", "LocalDb", "Tally"));
            // The folder name is companyId.ToString(), the default hyphenated GUID text, so each
            // company gets its own settings files and they never mix.
            var companyWiseDir = Path.Combine(dataDirPath, companyId.ToString());
            if (!Directory.Exists(companyWiseDir))
                Directory.CreateDirectory(companyWiseDir);
            // With isSalesReturn true the path ends in MeeshoSalesReturnSettingB2C.db, otherwise
            // in MeeshoSettingB2C.db; both files use the same table layout through this class.
            var databasePath = Path.Combine(companyWiseDir, isSalesReturn ? "MeeshoSalesReturnSettingB2C.db" : MeeshoSettingDb);
            // The path is wrapped in double quotes so folders with spaces parse as one value.
            // Pooling=false means each disposed connection releases the file at once, and
            // FailIfMissing=false lets the first Open create the file.
            localDbConnectionString = string.Format("Data Source=\"" + databasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Idempotent: IF NOT EXISTS makes repeat calls harmless, so every read, write and delete
        /// can call it first. The four flags are declared BOOLEAN and the remaining values are
        /// stored as TEXT, including TaxRate.
        /// </summary>
        private void CreateMeeshoB2CSettingsTable()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = @"CREATE TABLE IF NOT EXISTS MeeshoB2CSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging and then rethrowing with bare throw keeps the original stack trace, and
                // the caller still sees the failure.
                _logger.Error("Exception while creating Meesho B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same idempotent pattern as the settings table, for the separate table of per-tax-rate
        /// GST rows that the GST add, get and delete methods rely on.
        /// </summary>
        private void CreateMeeshoB2CGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = @"CREATE TABLE IF NOT EXISTS MeeshoB2CGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating Meesho B2C settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends one row per item to MeeshoB2CSettings after making sure the table exists. A null
        /// list or an empty list inserts nothing and still succeeds. The inserts run without a
        /// transaction, so if one fails midway, the rows already inserted stay in the file.
        /// </summary>
        private void AddMeeshoB2CSettings(List<MeeshoSettings> meeshoSettings, string userName)
        {
            try
            {
                CreateMeeshoB2CSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        if(meeshoSettings!=null)
                        {
                            // A single command object is reused for every item; resetting the text
                            // and clearing the parameters on each pass keeps the previous item's
                            // values from carrying over.
                            foreach(var meeshoSetting in meeshoSettings)
                            {
                                comm.CommandText = "INSERT INTO MeeshoB2CSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Without this Clear, each pass would add a second set of
                                // parameters with the same names on top of the previous item's.
                                comm.Parameters.Clear();

                                var prmIsCommonCustomer = comm.CreateParameter();
                                prmIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                prmIsCommonCustomer.Value = meeshoSetting.IsCommonCustomer;
                                comm.Parameters.Add(prmIsCommonCustomer);

                                var prmIsAccountingWithInventory = comm.CreateParameter();
                                prmIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                prmIsAccountingWithInventory.Value = meeshoSetting.IsAccountingWithInventory;
                                comm.Parameters.Add(prmIsAccountingWithInventory);

                                var prmIsCommonSalesLedger = comm.CreateParameter();
                                prmIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                prmIsCommonSalesLedger.Value = meeshoSetting.IsCommonSalesLedger;
                                comm.Parameters.Add(prmIsCommonSalesLedger);

                                var prmIsCommonGstLedger = comm.CreateParameter();
                                prmIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                prmIsCommonGstLedger.Value = meeshoSetting.IsCommonGstLedger;
                                comm.Parameters.Add(prmIsCommonGstLedger);

                                var prmShippingExpenseLedgerName = comm.CreateParameter();
                                prmShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                prmShippingExpenseLedgerName.Value = meeshoSetting.ShippingExpenseLedgerName;
                                comm.Parameters.Add(prmShippingExpenseLedgerName);

                                var prmGiftWrapExpenseLedgerName = comm.CreateParameter();
                                prmGiftWrapExpenseLedgerName.ParameterName = "@GiftWrapExpenseLedgerName";
                                prmGiftWrapExpenseLedgerName.Value = meeshoSetting.GiftWrapExpenseLedgerName;
                                comm.Parameters.Add(prmGiftWrapExpenseLedgerName);

                                var prmState = comm.CreateParameter();
                                prmState.ParameterName = "@State";
                                // The entity's StateName property is stored in the State column;
                                // GetMeeshoB2CSettings maps it back the same way, from column 6.
                                prmState.Value = meeshoSetting.StateName;
                                comm.Parameters.Add(prmState);

                                var prmTaxRate = comm.CreateParameter();
                                prmTaxRate.ParameterName = "@TaxRate";
                                prmTaxRate.Value = meeshoSetting.TaxRate;
                                comm.Parameters.Add(prmTaxRate);

                                var prmVoucherType = comm.CreateParameter();
                                prmVoucherType.ParameterName = "@VoucherType";
                                prmVoucherType.Value = meeshoSetting.VoucherType;
                                comm.Parameters.Add(prmVoucherType);

                                var prmCustomerName = comm.CreateParameter();
                                prmCustomerName.ParameterName = "@CustomerName";
                                prmCustomerName.Value = meeshoSetting.CustomerName;
                                comm.Parameters.Add(prmCustomerName);

                                var prmSalesLedger = comm.CreateParameter();
                                prmSalesLedger.ParameterName = "@SalesLedger";
                                prmSalesLedger.Value = meeshoSetting.SalesLedger;
                                comm.Parameters.Add(prmSalesLedger);

                                var prmSGST = comm.CreateParameter();
                                prmSGST.ParameterName = "@SGST";
                                prmSGST.Value = meeshoSetting.SGST;
                                comm.Parameters.Add(prmSGST);

                                var prmCGST = comm.CreateParameter();
                                prmCGST.ParameterName = "@CGST";
                                prmCGST.Value = meeshoSetting.CGST;
                                comm.Parameters.Add(prmCGST);

                                var prmIGST = comm.CreateParameter();
                                prmIGST.ParameterName = "@IGST";
                                prmIGST.Value = meeshoSetting.IGST;
                                comm.Parameters.Add(prmIGST);

                                var prmCreatedBy = comm.CreateParameter();
                                prmCreatedBy.ParameterName = "@CreatedBy";
                                // The same userName is written on every row of the batch.
                                prmCreatedBy.Value = userName;
                                comm.Parameters.Add(prmCreatedBy);

                                var prmCreatedDate = comm.CreateParameter();
                                prmCreatedDate.ParameterName = "@CreatedDate";
                                // Each row takes its own local time when its parameters are built,
                                // so rows saved in one call can carry slightly different
                                // CreatedDate values.
                                prmCreatedDate.Value = DateTime.Now;
                                comm.Parameters.Add(prmCreatedDate);

                                // Runs the insert for this item straight away, before the loop
                                // moves on to the next.
                                comm.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Meesho B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same append-only pattern as the settings overload, for MeeshoB2CGstLedgerSettings: the
        /// table is created if needed, a null list inserts nothing, and there is no transaction
        /// around the rows.
        /// </summary>
        private void AddMeeshoB2CGstLedgerSettings(List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName)
        {
            try
            {
                CreateMeeshoB2CGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        if (meeshoGstLedgerSettings != null)
                        {
                            foreach (var meeshoGstLedgerSetting in meeshoGstLedgerSettings)
                            {
                                comm.CommandText = "INSERT INTO MeeshoB2CGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                comm.Parameters.Clear();

                                var prmTaxRate = comm.CreateParameter();
                                prmTaxRate.ParameterName = "@TaxRate";
                                prmTaxRate.Value = meeshoGstLedgerSetting.TaxRate;
                                comm.Parameters.Add(prmTaxRate);

                                var prmSGST = comm.CreateParameter();
                                prmSGST.ParameterName = "@SGST";
                                prmSGST.Value = meeshoGstLedgerSetting.SGST;
                                comm.Parameters.Add(prmSGST);

                                var prmCGST = comm.CreateParameter();
                                prmCGST.ParameterName = "@CGST";
                                prmCGST.Value = meeshoGstLedgerSetting.CGST;
                                comm.Parameters.Add(prmCGST);

                                var prmIGST = comm.CreateParameter();
                                prmIGST.ParameterName = "@IGST";
                                prmIGST.Value = meeshoGstLedgerSetting.IGST;
                                comm.Parameters.Add(prmIGST);

                                var prmCreatedBy = comm.CreateParameter();
                                prmCreatedBy.ParameterName = "@CreatedBy";
                                prmCreatedBy.Value = userName;
                                comm.Parameters.Add(prmCreatedBy);

                                var prmCreatedDate = comm.CreateParameter();
                                prmCreatedDate.ParameterName = "@CreatedDate";
                                prmCreatedDate.Value = DateTime.Now;
                                comm.Parameters.Add(prmCreatedDate);

                                comm.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Meesho B2C settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Public save entry point. General settings are written before GST rows; if the first step
        /// throws, no GST rows are written. If the GST step throws, the general rows already saved
        /// remain. A failure is logged twice, once by the inner method and once here, and then
        /// rethrown.
        /// </summary>
        public void AddMeeshoB2CSettings(List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName)
        {
            try
            {
                AddMeeshoB2CSettings(meeshoSettings, userName);
                AddMeeshoB2CGstLedgerSettings(meeshoGstLedgerSettings, userName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Meesho setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns every stored settings row, or an empty list, never null, when there are none.
        /// Creating the table first means a brand new file reads as empty instead of failing on a
        /// missing table. The query has no ORDER BY, so the order of rows is not fixed by it.
        /// </summary>
        public List<MeeshoSettings> GetMeeshoB2CSettings()
        {
            try
            {
                List<MeeshoSettings> meeshoSettings = new List<MeeshoSettings>();
                CreateMeeshoB2CSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = @"SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MeeshoB2CSettings";
                        using (SQLiteDataReader reader = comm.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    MeeshoSettings meeshoSetting = new MeeshoSettings();
                                    // The reader ordinals 0 to 15 follow the column order of the
                                    // SELECT text above; adding or reordering columns there
                                    // requires changing every index below.
                                    meeshoSetting.IsCommonCustomer = reader.GetBoolean(0);
                                    meeshoSetting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    meeshoSetting.IsCommonSalesLedger = reader.GetBoolean(2);
                                    meeshoSetting.IsCommonGstLedger = reader.GetBoolean(3);
                                    // A setting saved with a null text value is read back with null
                                    // there.
                                    meeshoSetting.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    meeshoSetting.GiftWrapExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    meeshoSetting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    meeshoSetting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    meeshoSetting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    meeshoSetting.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    meeshoSetting.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    meeshoSetting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    meeshoSetting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    meeshoSetting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    meeshoSetting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    // If the stored text does not parse as a date, TryParse leaves
                                    // createdDate at DateTime.MinValue, which is then stored
                                    // instead of an exception being thrown.
                                    DateTime.TryParse(reader.GetString(15), out DateTime createdDate);
                                    meeshoSetting.CreatedDate = createdDate;
                                    meeshoSettings.Add(meeshoSetting);
                                }
                            }
                        }
                    }
                }
                // Returned after the reader and connection have been disposed; the objects are
                // plain entities and don't depend on the connection.
                return meeshoSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Meesho settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads all GST ledger rows in the same way, creating the table first so a new file yields
        /// an empty list rather than an error.
        /// </summary>
        public List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings()
        {
            try
            {
                List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings = new List<MeeshoGstLedgerSettings>();
                CreateMeeshoB2CGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = @"SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MeeshoB2CGstLedgerSettings";
                        using (SQLiteDataReader reader = comm.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    MeeshoGstLedgerSettings meeshoGstLedgerSetting = new MeeshoGstLedgerSettings();
                                    // Ordinals 0 to 5 follow the SELECT order: TaxRate, SGST,
                                    // CGST, IGST, CreatedBy, CreatedDate.
                                    meeshoGstLedgerSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    meeshoGstLedgerSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    meeshoGstLedgerSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    meeshoGstLedgerSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    meeshoGstLedgerSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // As in the settings read, date text that won't parse becomes
                                    // DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(5), out DateTime createdDate);
                                    meeshoGstLedgerSetting.CreatedDate = createdDate;
                                    meeshoGstLedgerSettings.Add(meeshoGstLedgerSetting);
                                }
                            }
                        }
                    }
                }
                return meeshoGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Meesho gst ledger settings B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables but keeps their definitions. Both tables are created first, so
        /// deleting on a new file does not fail on a missing table. The two deletes are separate
        /// statements with no transaction, so if the second fails, the first table stays emptied.
        /// </summary>
        public void DeleteMeeshoB2CSettings()
        {
            try
            {
                CreateMeeshoB2CSettingsTable();
                CreateMeeshoB2CGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = @"DELETE FROM MeeshoB2CSettings";
                        comm.ExecuteNonQuery();
                        // The same command object is reused for the second statement; neither
                        // DELETE takes parameters.
                        comm.CommandText = @"DELETE FROM MeeshoB2CGstLedgerSettings";
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Meesho setting B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
