/*
 * Stores and reads a company's sales-with-inventory template settings in a local SQLite file under
 * the user's application-data folder. The constructor builds the per-company folder and connection
 * string, which every other method uses. Each public method first runs a CREATE TABLE IF NOT
 * EXISTS, so it works on a brand-new file. Writes go into two tables, one row per settings object,
 * with no key. Getters read the rows back into entity lists. Every method opens its own
 * short-lived connection, logs any exception and rethrows it.
 */
#region NameSpace

using BusinessEntity.SalesWithInventoryTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Utility;

using System.Reflection;
using log4net;

#endregion NameSpace

namespace LocalDbDataLayer.SalesWithInventoryTemplate
{
    /// <summary>
    /// Data access for two tables in one file: SalesWithInventoryTemplateSettings holds the main
    /// template rows, and SalesWithInventoryTemplateGstLedgerSettings holds the per-tax-rate GST
    /// ledger rows. Instances keep no connection open, so an instance holds only the path-derived
    /// connection string.
    /// </summary>
    public class SalesWithInventoryTemplateSettingDl : ISalesWithInventoryTemplateSettingDl
    {

        /// <summary>
        /// A single log4net logger keyed to this class, used by every catch block before it
        /// rethrows.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Private Members



        /// <summary>
        /// Set once by the constructor and read by every method; an instance always points at
        /// exactly one company's database file.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Only builds paths and the connection string; neither the file nor the tables exist yet
        /// when this returns. SQLite creates the file on the first Open, and the tables are made
        /// lazily by the Create methods.
        /// </summary>
        public SalesWithInventoryTemplateSettingDl(Guid companyId)
        {
            // ApplicationData is the roaming per-user folder, so each Windows user gets separate
            // settings.
            string _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The shared Tally folder is created once. CreateDirectory also creates any missing
            // parent folders, such as PririRaApp and LocalDb.
            if (!Directory.Exists(Path.Combine(_appDataPath, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(_appDataPath, "PririRaApp", "LocalDb", "Tally"));

            // Keying the folder by companyId keeps each company's settings apart. For example, the
            // file ends up at
            // AppData\PririRaApp\LocalDb\Tally\<companyId>\SalesWithInventoryTemplateSetting.db.
            string __companyIdPath = Path.Combine(_appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // Guid.ToString() gives the default hyphenated "D" format. The same company id
            // therefore always maps to the same folder, and reopening it finds the earlier data.
            if (!Directory.Exists(__companyIdPath))
                Directory.CreateDirectory(__companyIdPath);

            // Both tables share this one file, so deleting or replacing the file clears both kinds
            // of settings together.
            string dbFilePath = Path.Combine(__companyIdPath, "SalesWithInventoryTemplateSetting.db");

            // FailIfMissing=false lets Open create the file when absent. Pooling=false makes each
            // Dispose close the file handle, not return it to a pool. BinaryGUID=False would store
            // Guids as text, though this class writes none. The dbFilePath value is wrapped in
            // double quotes so that a path with spaces or semicolons stays one value.
            localDbConnectionString = string.Format("Data Source=\"" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion

        #region Create Tables

        /// <summary>
        /// Idempotent: IF NOT EXISTS makes repeat calls a no-op. Every add, delete and get method
        /// calls it first, so none of them can fail on a missing table.
        /// </summary>
        private void CreateSalesWithInventoryTemplateSettingsTable()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // There is no primary key or unique constraint, so identical rows can
                        // coexist. The column order here matches the SELECT in
                        // GetSalesWithInventoryTemplateSettings, which reads by index 0 to 15.
                        // BOOLEAN and DATETIME are only type affinities in SQLite, and TaxRate is
                        // plain TEXT.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS SalesWithInventoryTemplateSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesWithInventoryLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, CessLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesWithInventoryLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // ExceptionUtility.GetExceptionDetail formats the exception for the log. The bare
                // throw below then keeps the original stack trace for the caller.
                _logger.Error("Exception while creating SalesWithInventory template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the main table, for the per-tax-rate GST ledger table. Safe to call any
        /// number of times.
        /// </summary>
        private void CreateSalesWithInventoryTemplateGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // Its columns are a subset of the main table's columns. The GST getter
                        // reads them back by index 0 to 5 in this order.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS SalesWithInventoryTemplateGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // The log text names the main settings table even though this is the GST ledger
                // table, so use the stack trace in the detail to tell which one failed.
                _logger.Error("Exception while creating SalesWithInventory Template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Add Methods

        /// <summary>
        /// Inserts one row per list item over one connection and one reused command. A null or
        /// empty list inserts nothing, but the table is still created. No transaction wraps the
        /// loop, so each INSERT commits alone. If item 3 of 5 fails, items 1 and 2 stay in the
        /// table and the exception propagates.
        /// </summary>
        private void AddSalesWithInventoryTemplateSettings(List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList, string userName)
        {
            try
            {
                CreateSalesWithInventoryTemplateSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // A null list is treated like an empty one: nothing is inserted, and no
                        // error is raised.
                        if (SalesWithInventoryTemplateSettingsList != null)
                        {
                            foreach (var data in SalesWithInventoryTemplateSettingsList)
                            {
                                // The SQL text is the same on every pass. Only the bound parameter
                                // values change per item.
                                cmd.CommandText = @"INSERT INTO SalesWithInventoryTemplateSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesWithInventoryLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName, State, TaxRate, VoucherType, CustomerName, SalesWithInventoryLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesWithInventoryLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @CessLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesWithInventoryLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Parameters from the previous item must be removed before
                                // rebinding. Without this, the second item would add a second
                                // "@IsCommonCustomer", and the collection would grow by 16 each
                                // pass.
                                cmd.Parameters.Clear();

                                SQLiteParameter SQLite_Parameter_IsCommonCustomer = cmd.CreateParameter();
                                SQLite_Parameter_IsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                SQLite_Parameter_IsCommonCustomer.Value = data.IsCommonCustomer;
                                cmd.Parameters.Add(SQLite_Parameter_IsCommonCustomer);

                                SQLiteParameter SQLite_Parameter_IsAccountingWithInventory = cmd.CreateParameter();
                                SQLite_Parameter_IsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                SQLite_Parameter_IsAccountingWithInventory.Value = data.IsAccountingWithInventory;
                                cmd.Parameters.Add(SQLite_Parameter_IsAccountingWithInventory);

                                SQLiteParameter SQLite_Parameter_IsCommonSalesWithInventoryLedger = cmd.CreateParameter();
                                SQLite_Parameter_IsCommonSalesWithInventoryLedger.ParameterName = "@IsCommonSalesWithInventoryLedger";
                                // The entity property IsCommonSalesLedger is stored in the column
                                // IsCommonSalesWithInventoryLedger. The getter maps it back from
                                // index 2.
                                SQLite_Parameter_IsCommonSalesWithInventoryLedger.Value = data.IsCommonSalesLedger;
                                cmd.Parameters.Add(SQLite_Parameter_IsCommonSalesWithInventoryLedger);

                                SQLiteParameter SQLite_Parameter_IsCommonGstLedger = cmd.CreateParameter();
                                SQLite_Parameter_IsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                SQLite_Parameter_IsCommonGstLedger.Value = data.IsCommonGstLedger;
                                cmd.Parameters.Add(SQLite_Parameter_IsCommonGstLedger);

                                SQLiteParameter SQLite_Parameter_ShippingExpenseLedgerName = cmd.CreateParameter();
                                SQLite_Parameter_ShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                SQLite_Parameter_ShippingExpenseLedgerName.Value = data.ShippingExpenseLedgerName;
                                cmd.Parameters.Add(SQLite_Parameter_ShippingExpenseLedgerName);

                                SQLiteParameter SQLite_Parameter_CessLedgerName = cmd.CreateParameter();
                                SQLite_Parameter_CessLedgerName.ParameterName = "@CessLedgerName";
                                SQLite_Parameter_CessLedgerName.Value = data.CessLedgerName;
                                cmd.Parameters.Add(SQLite_Parameter_CessLedgerName);

                                SQLiteParameter SQLite_Parameter_State = cmd.CreateParameter();
                                SQLite_Parameter_State.ParameterName = "@State";
                                // The entity's StateName goes to the State column, which the main
                                // getter sorts by.
                                SQLite_Parameter_State.Value = data.StateName;
                                cmd.Parameters.Add(SQLite_Parameter_State);

                                SQLiteParameter SQLite_Parameter_TaxRate = cmd.CreateParameter();
                                SQLite_Parameter_TaxRate.ParameterName = "@TaxRate";
                                SQLite_Parameter_TaxRate.Value = data.TaxRate;
                                cmd.Parameters.Add(SQLite_Parameter_TaxRate);

                                SQLiteParameter SQLite_Parameter_VoucherType = cmd.CreateParameter();
                                SQLite_Parameter_VoucherType.ParameterName = "@VoucherType";
                                SQLite_Parameter_VoucherType.Value = data.VoucherType;
                                cmd.Parameters.Add(SQLite_Parameter_VoucherType);

                                SQLiteParameter SQLite_Parameter_CustomerName = cmd.CreateParameter();
                                SQLite_Parameter_CustomerName.ParameterName = "@CustomerName";
                                SQLite_Parameter_CustomerName.Value = data.CustomerName;
                                cmd.Parameters.Add(SQLite_Parameter_CustomerName);

                                SQLiteParameter SQLite_Parameter_SalesWithInventoryLedger = cmd.CreateParameter();
                                SQLite_Parameter_SalesWithInventoryLedger.ParameterName = "@SalesWithInventoryLedger";
                                // The entity's SalesLedger is stored as SalesWithInventoryLedger
                                // and read back from index 10.
                                SQLite_Parameter_SalesWithInventoryLedger.Value = data.SalesLedger;
                                cmd.Parameters.Add(SQLite_Parameter_SalesWithInventoryLedger);

                                SQLiteParameter SQLite_Parameter_SGST = cmd.CreateParameter();
                                SQLite_Parameter_SGST.ParameterName = "@SGST";
                                SQLite_Parameter_SGST.Value = data.SGST;
                                cmd.Parameters.Add(SQLite_Parameter_SGST);

                                SQLiteParameter SQLite_Parameter_CGST = cmd.CreateParameter();
                                SQLite_Parameter_CGST.ParameterName = "@CGST";
                                SQLite_Parameter_CGST.Value = data.CGST;
                                cmd.Parameters.Add(SQLite_Parameter_CGST);

                                SQLiteParameter SQLite_Parameter_IGST = cmd.CreateParameter();
                                SQLite_Parameter_IGST.ParameterName = "@IGST";
                                SQLite_Parameter_IGST.Value = data.IGST;
                                cmd.Parameters.Add(SQLite_Parameter_IGST);

                                SQLiteParameter SQLite_Parameter_CreatedBy = cmd.CreateParameter();
                                SQLite_Parameter_CreatedBy.ParameterName = "@CreatedBy";
                                // Every row in this call gets the same userName, because it comes
                                // from the method argument and not from the item.
                                SQLite_Parameter_CreatedBy.Value = userName;
                                cmd.Parameters.Add(SQLite_Parameter_CreatedBy);

                                SQLiteParameter SQLite_Parameter_CreatedDate = cmd.CreateParameter();
                                SQLite_Parameter_CreatedDate.ParameterName = "@CreatedDate";
                                // Read per item, so rows in one call can differ by the time each
                                // INSERT takes. The value is local time, not UTC.
                                // System.Data.SQLite writes it as text by default, which is why
                                // the getters read CreatedDate with GetString and parse it.
                                SQLite_Parameter_CreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(SQLite_Parameter_CreatedDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventory Template b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Same insert loop as the main settings, for the GST ledger rows. A null or empty list
        /// inserts nothing, and rows already inserted stay if a later one fails.
        /// </summary>
        private void AddSalesWithInventoryTemplateGstLedgerSettings(List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                CreateSalesWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        if (SalesWithInventoryTemplateGstLedgerSettingsList != null)
                        {
                            foreach (var data in SalesWithInventoryTemplateGstLedgerSettingsList)
                            {
                                // Only six columns, so each item binds six parameters, after the
                                // Clear below removes the previous item's set.
                                cmd.CommandText = @"INSERT INTO SalesWithInventoryTemplateGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter SQLite_Parameter_TaxRate = cmd.CreateParameter();
                                SQLite_Parameter_TaxRate.ParameterName = "@TaxRate";
                                SQLite_Parameter_TaxRate.Value = data.TaxRate;
                                cmd.Parameters.Add(SQLite_Parameter_TaxRate);

                                SQLiteParameter SQLite_Parameter_SGST = cmd.CreateParameter();
                                SQLite_Parameter_SGST.ParameterName = "@SGST";
                                SQLite_Parameter_SGST.Value = data.SGST;
                                cmd.Parameters.Add(SQLite_Parameter_SGST);

                                SQLiteParameter SQLite_Parameter_CGST = cmd.CreateParameter();
                                SQLite_Parameter_CGST.ParameterName = "@CGST";
                                SQLite_Parameter_CGST.Value = data.CGST;
                                cmd.Parameters.Add(SQLite_Parameter_CGST);

                                SQLiteParameter SQLite_Parameter_IGST = cmd.CreateParameter();
                                SQLite_Parameter_IGST.ParameterName = "@IGST";
                                SQLite_Parameter_IGST.Value = data.IGST;
                                cmd.Parameters.Add(SQLite_Parameter_IGST);

                                SQLiteParameter SQLite_Parameter_CreatedBy = cmd.CreateParameter();
                                SQLite_Parameter_CreatedBy.ParameterName = "@CreatedBy";
                                // As in the main insert, the caller's userName is stamped on every
                                // row of this call.
                                SQLite_Parameter_CreatedBy.Value = userName;
                                cmd.Parameters.Add(SQLite_Parameter_CreatedBy);

                                SQLiteParameter SQLite_Parameter_CreatedDate = cmd.CreateParameter();
                                SQLite_Parameter_CreatedDate.ParameterName = "@CreatedDate";
                                // Local time, taken separately for each row.
                                SQLite_Parameter_CreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(SQLite_Parameter_CreatedDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding SalesWithInventoryTemplate b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// The public write entry point. It appends to whatever rows already exist and never
        /// removes any. Replacing the stored settings therefore takes a call to
        /// DeleteSalesWithInventoryTemplateSettings first. The main rows are written before the GST
        /// rows, each over its own connection. If the GST insert fails, the main rows already
        /// written are kept.
        /// </summary>
        public void AddSalesWithInventoryTemplateSettings(List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList, List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                AddSalesWithInventoryTemplateSettings(SalesWithInventoryTemplateSettingsList, userName);
                // Runs only if the main insert returned normally. An exception there skips the GST
                // rows entirely.
                AddSalesWithInventoryTemplateGstLedgerSettings(SalesWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception e)
            {
                // A failure inside either private add method is logged twice: once there and once
                // here. Both entries describe the same exception.
                _logger.Error("Exception while adding SalesWithInventory Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Empties both tables but keeps their schema. Both tables are created first so that DELETE
        /// on a fresh file does not fail with "no such table". The two deletes run without a
        /// transaction, so if the second fails, the main table stays empty while the GST rows
        /// remain.
        /// </summary>
        public void DeleteSalesWithInventoryTemplateSettings()
        {
            try
            {
                CreateSalesWithInventoryTemplateSettingsTable();

                CreateSalesWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // No WHERE clause, so every row in the file is removed, whoever created it
                        // and whenever.
                        cmd.CommandText = @"DELETE FROM SalesWithInventoryTemplateSettings";

                        cmd.ExecuteNonQuery();

                        cmd.CommandText = @"DELETE FROM SalesWithInventoryTemplateGstLedgerSettings";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while deleting SalesWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Get Methods

        /// <summary>
        /// Returns every GST ledger row as a new list, empty but never null when the table has no
        /// rows. Creating the table first makes a read on a fresh file return an empty list instead
        /// of throwing.
        /// </summary>
        public List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList = new List<SalesWithInventoryTemplateGstLedgerSettings>();

                CreateSalesWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // TaxRate is TEXT, so the sort is by text, not by number. For example,
                        // "12" sorts before "5" because "1" < "5". In SQLite, NULL rates sort
                        // first.
                        cmd.CommandText = @"SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM SalesWithInventoryTemplateGstLedgerSettings ORDER BY TaxRate";

                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            // Without rows the loop is skipped, and the list created above is
                            // returned empty.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    SalesWithInventoryTemplateGstLedgerSettings SalesWithInventoryTemplateGstLedgerSettings = new SalesWithInventoryTemplateGstLedgerSettings();
                                    // Text columns turn a database NULL into a C# null instead of
                                    // throwing from GetString.
                                    SalesWithInventoryTemplateGstLedgerSettings.TaxRate = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    SalesWithInventoryTemplateGstLedgerSettings.SGST = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    SalesWithInventoryTemplateGstLedgerSettings.CGST = dr.IsDBNull(2) ? null : dr.GetString(2);
                                    SalesWithInventoryTemplateGstLedgerSettings.IGST = dr.IsDBNull(3) ? null : dr.GetString(3);
                                    SalesWithInventoryTemplateGstLedgerSettings.CreatedBy = dr.IsDBNull(4) ? null : dr.GetString(4);

                                    // CreatedDate has no IsDBNull check and is read as a string.
                                    // Rows written by this class always carry a date.
                                    DateTime createdDate = DateTime.MinValue;
                                    // The TryParse result is ignored. If the text does not parse,
                                    // createdDate ends as DateTime.MinValue, so callers see
                                    // MinValue for a date that could not be read.
                                    DateTime.TryParse(dr.GetString(5), out createdDate);
                                    SalesWithInventoryTemplateGstLedgerSettings.CreatedDate = createdDate;

                                    SalesWithInventoryTemplateGstLedgerSettingsList.Add(SalesWithInventoryTemplateGstLedgerSettings);
                                }
                            }
                        }
                    }
                }

                return SalesWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventory Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns every main settings row as a new list, empty when there are none. The table is
        /// created first, so a fresh file is not an error.
        /// </summary>
        public List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings()
        {
            try
            {
                List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList = new List<SalesWithInventoryTemplateSettings>();

                CreateSalesWithInventoryTemplateSettingsTable();

                using (SQLiteConnection con = new SQLiteConnection(localDbConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = con.CreateCommand())
                    {
                        // The column list must keep this order because the reads below use fixed
                        // indexes 0 to 15. Sorting by State DESC is by text, so "Kerala" comes
                        // before "Goa". NULL states come last, because SQLite ranks NULL lowest.
                        cmd.CommandText = @"SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesWithInventoryLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesWithInventoryLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM SalesWithInventoryTemplateSettings ORDER BY State DESC";

                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    SalesWithInventoryTemplateSettings SalesWithInventoryTemplateSettings = new SalesWithInventoryTemplateSettings();
                                    // The four flag columns are read with GetBoolean and no null
                                    // check. Rows written by this class always supply a value from
                                    // the entity.
                                    SalesWithInventoryTemplateSettings.IsCommonCustomer = dr.GetBoolean(0);
                                    SalesWithInventoryTemplateSettings.IsAccountingWithInventory = dr.GetBoolean(1);
                                    // Column IsCommonSalesWithInventoryLedger maps back to the
                                    // entity's IsCommonSalesLedger, mirroring the insert.
                                    SalesWithInventoryTemplateSettings.IsCommonSalesLedger = dr.GetBoolean(2);
                                    SalesWithInventoryTemplateSettings.IsCommonGstLedger = dr.GetBoolean(3);
                                    SalesWithInventoryTemplateSettings.ShippingExpenseLedgerName = dr.IsDBNull(4) ? null : dr.GetString(4);
                                    SalesWithInventoryTemplateSettings.CessLedgerName = dr.IsDBNull(5) ? null : dr.GetString(5);
                                    // The State column comes back as StateName.
                                    SalesWithInventoryTemplateSettings.StateName = dr.IsDBNull(6) ? null : dr.GetString(6);
                                    SalesWithInventoryTemplateSettings.TaxRate = dr.IsDBNull(7) ? null : dr.GetString(7);
                                    SalesWithInventoryTemplateSettings.VoucherType = dr.IsDBNull(8) ? null : dr.GetString(8);
                                    SalesWithInventoryTemplateSettings.CustomerName = dr.IsDBNull(9) ? null : dr.GetString(9);
                                    // The SalesWithInventoryLedger column comes back as
                                    // SalesLedger.
                                    SalesWithInventoryTemplateSettings.SalesLedger = dr.IsDBNull(10) ? null : dr.GetString(10);
                                    SalesWithInventoryTemplateSettings.SGST = dr.IsDBNull(11) ? null : dr.GetString(11);
                                    SalesWithInventoryTemplateSettings.CGST = dr.IsDBNull(12) ? null : dr.GetString(12);
                                    SalesWithInventoryTemplateSettings.IGST = dr.IsDBNull(13) ? null : dr.GetString(13);
                                    SalesWithInventoryTemplateSettings.CreatedBy = dr.IsDBNull(14) ? null : dr.GetString(14);

                                    // Same date handling as the GST getter: a value that cannot be
                                    // parsed becomes DateTime.MinValue, with no error.
                                    DateTime createdDate = DateTime.MinValue;
                                    // Index 15 is CreatedDate, the last column of the SELECT
                                    // above.
                                    DateTime.TryParse(dr.GetString(15), out createdDate);
                                    SalesWithInventoryTemplateSettings.CreatedDate = createdDate;

                                    SalesWithInventoryTemplateSettingsList.Add(SalesWithInventoryTemplateSettings);
                                }
                            }
                        }
                    }
                }

                // A new list on each call. Changing it does not touch the stored rows, which
                // change only through the add or delete methods.
                return SalesWithInventoryTemplateSettingsList;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting SalesWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion
    }
}
