/*
 * Stores one company's purchase-with-inventory template settings in a local SQLite file and reads
 * them back. The constructor fixes the file location under the user's application-data folder,
 * keyed by the company id, and builds the connection string that every method uses. Every public
 * method first runs the CREATE TABLE IF NOT EXISTS helpers, so a new or empty file needs no setup.
 * Saving goes through the public Add, which writes the main settings rows and then the GST ledger
 * rows. Inserts only append, so replacing the stored set means calling
 * DeletePurchaseWithInventoryTemplateSettings first. Each operation opens and disposes its own
 * connection; none stays open between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate;
using BusinessEntity.PurchaseWithInventoryTemplate;
using log4net;
using Utility;

namespace LocalDbDataLayer.PurchaseWithInventoryTemplate
{
    /// <summary>
    /// Keeps the data in two tables of one database file: one row per template setting and one row
    /// per GST ledger mapping. Neither table has a key or unique constraint, so duplicate rows are
    /// stored exactly as given.
    /// </summary>
    public class PurchaseWithInventoryTemplateSettingDl : IPurchaseWithInventoryTemplateSettingDl
    {
        /// <summary>
        /// The log4net logger is named after the declaring type, so these messages follow whatever
        /// log4net configuration applies to this class's full name.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned once in the constructor and only read afterwards; every private and public
        /// method opens its connection from this value.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Only prepares the folder and the connection string and opens no database. The .db file
        /// itself is created by SQLite on the first Open, because the connection string sets
        /// FailIfMissing=false. Folder creation can throw, for example on a permission error, and
        /// that exception is not caught here.
        /// </summary>
        public PurchaseWithInventoryTemplateSettingDl(Guid companyId)
        {
            // Resolves to the current user's application-data folder, so each Windows user profile
            // has its own set of company databases.
            var localApplicationPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            // Directory.CreateDirectory also creates any missing parent folders, so this one call
            // builds the whole PririRaApp\LocalDb\Tally path.
            if (!Directory.Exists(Path.Combine(localApplicationPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localApplicationPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // Guid.ToString gives the hyphenated form, so every company id maps to its own folder.
            // Two instances built with the same id share one file.
            string folderPath = Path.Combine(localApplicationPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // Only the company-specific folder can still be missing at this point, because the
            // block above already created the shared Tally folder.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // Both tables live in this single file. DeletePurchaseWithInventoryTemplateSettings
            // clears the two tables but never removes the file.
            var localDbFile = Path.Combine(folderPath, "PurchaseWithInventoryTemplateSetting.db");

            // Pooling=false makes every Open create a new physical connection, and Dispose
            // releases the file handle. FailIfMissing=false lets Open create the file.
            // BinaryGUID=False would store Guid values as text, but neither table has a Guid
            // column.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFile + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #region Private Functions
        /// <summary>
        /// create PurchaseWithInventory template setting table if not exist
        /// </summary>
        private void CreatePurchaseWithInventoryTemplateSettingsTable()
        {
            // Every method here follows the same pattern: it logs the full exception detail, then
            // rethrows with a bare throw, which keeps the original stack trace for the caller.
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // IF NOT EXISTS lets this run before every read, write and delete. It
                        // never alters an existing table, so a column added to this statement will
                        // not appear in a file created earlier, and the INSERT and SELECT that
                        // name the new column would then fail.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryTemplateSettings(IsCommonSupplier BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonPurchaseWithInventoryLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, CessLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, SupplierName TEXT, PurchaseWithInventoryLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating PurchaseWithInventory template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// create PurchaseWithInventoryTemplate template gst ledger setting table if not exist
        /// </summary>
        private void CreatePurchaseWithInventoryTemplateGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // This is the second table in the same file. It holds one
                        // tax-rate-to-ledger mapping per row, with the same audit columns as the
                        // main table.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryTemplateGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while creating PurchaseWithInventory Template settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// add PurchaseWithInventory template settings b2b
        /// </summary>
        /// <param name="PurchaseWithInventoryTemplateSettingsList"></param>
        /// <param name="userName"></param>
        private void AddPurchaseWithInventoryTemplateSettings(List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList, string userName)
        {
            try
            {
                // The table is created before inserting, so the first save into a new company file
                // works without any earlier call.
                CreatePurchaseWithInventoryTemplateSettingsTable();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // A null list is skipped without error. An empty list is handled the same
                        // way: the table exists afterwards, but no rows are written.
                        if (PurchaseWithInventoryTemplateSettingsList != null)
                        {
                            foreach (PurchaseWithInventoryTemplateSettings PurchaseWithInventoryTemplateSettings in PurchaseWithInventoryTemplateSettingsList)
                            {
                                // The same command object is reused for every item. The SQL text
                                // is identical each time, and only the bound values change.
                                command.CommandText = "INSERT INTO PurchaseWithInventoryTemplateSettings(IsCommonSupplier, IsAccountingWithInventory, IsCommonPurchaseWithInventoryLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName, State, TaxRate, VoucherType, SupplierName, PurchaseWithInventoryLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonSupplier, @IsAccountingWithInventory, @IsCommonPurchaseWithInventoryLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @CessLedgerName, @State, @TaxRate, @VoucherType, @SupplierName, @PurchaseWithInventoryLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // This Clear is needed because the parameter collection belongs to
                                // the reused command. Without it, each row's parameters would be
                                // added on top of the previous row's parameters under the same
                                // names.
                                command.Parameters.Clear();

                                SQLiteParameter IsCommonSupplierParameter = command.CreateParameter();
                                IsCommonSupplierParameter.ParameterName = "@IsCommonSupplier";
                                // The bool is bound as a parameter and comes back through
                                // GetBoolean in GetPurchaseWithInventoryTemplateSettings.
                                IsCommonSupplierParameter.Value = PurchaseWithInventoryTemplateSettings.IsCommonSupplier;
                                command.Parameters.Add(IsCommonSupplierParameter);

                                SQLiteParameter IsAccountingWithInventoryParameter = command.CreateParameter();
                                IsAccountingWithInventoryParameter.ParameterName = "@IsAccountingWithInventory";
                                IsAccountingWithInventoryParameter.Value = PurchaseWithInventoryTemplateSettings.IsAccountingWithInventory;
                                command.Parameters.Add(IsAccountingWithInventoryParameter);

                                SQLiteParameter IsCommonPurchaseWithInventoryLedgerParameter = command.CreateParameter();
                                IsCommonPurchaseWithInventoryLedgerParameter.ParameterName = "@IsCommonPurchaseWithInventoryLedger";
                                // The property name differs from the column name. The entity's
                                // IsCommonPurchaseLedger is stored in the
                                // IsCommonPurchaseWithInventoryLedger column, and the reader maps
                                // it back at ordinal 2.
                                IsCommonPurchaseWithInventoryLedgerParameter.Value = PurchaseWithInventoryTemplateSettings.IsCommonPurchaseLedger;
                                command.Parameters.Add(IsCommonPurchaseWithInventoryLedgerParameter);

                                SQLiteParameter IsCommonGstLedgerParameter = command.CreateParameter();
                                IsCommonGstLedgerParameter.ParameterName = "@IsCommonGstLedger";
                                IsCommonGstLedgerParameter.Value = PurchaseWithInventoryTemplateSettings.IsCommonGstLedger;
                                command.Parameters.Add(IsCommonGstLedgerParameter);

                                SQLiteParameter ShippingExpenseLedgerNameParameter = command.CreateParameter();
                                ShippingExpenseLedgerNameParameter.ParameterName = "@ShippingExpenseLedgerName";
                                ShippingExpenseLedgerNameParameter.Value = PurchaseWithInventoryTemplateSettings.ShippingExpenseLedgerName;
                                command.Parameters.Add(ShippingExpenseLedgerNameParameter);

                                SQLiteParameter CessLedgerNameParameter = command.CreateParameter();
                                CessLedgerNameParameter.ParameterName = "@CessLedgerName";
                                CessLedgerNameParameter.Value = PurchaseWithInventoryTemplateSettings.CessLedgerName;
                                command.Parameters.Add(CessLedgerNameParameter);

                                SQLiteParameter StateParameter = command.CreateParameter();
                                StateParameter.ParameterName = "@State";
                                // The entity's StateName goes into the column State. That column
                                // also decides the row order when the settings are read back.
                                StateParameter.Value = PurchaseWithInventoryTemplateSettings.StateName;
                                command.Parameters.Add(StateParameter);

                                SQLiteParameter TaxRateParameter = command.CreateParameter();
                                TaxRateParameter.ParameterName = "@TaxRate";
                                TaxRateParameter.Value = PurchaseWithInventoryTemplateSettings.TaxRate;
                                command.Parameters.Add(TaxRateParameter);

                                SQLiteParameter VoucherTypeParameter = command.CreateParameter();
                                VoucherTypeParameter.ParameterName = "@VoucherType";
                                VoucherTypeParameter.Value = PurchaseWithInventoryTemplateSettings.VoucherType;
                                command.Parameters.Add(VoucherTypeParameter);

                                SQLiteParameter SupplierNameParameter = command.CreateParameter();
                                SupplierNameParameter.ParameterName = "@SupplierName";
                                SupplierNameParameter.Value = PurchaseWithInventoryTemplateSettings.SupplierName;
                                command.Parameters.Add(SupplierNameParameter);

                                SQLiteParameter PurchaseWithInventoryLedgerParameter = command.CreateParameter();
                                PurchaseWithInventoryLedgerParameter.ParameterName = "@PurchaseWithInventoryLedger";
                                // The entity's PurchaseLedger is stored in the
                                // PurchaseWithInventoryLedger column and read back at ordinal 10.
                                PurchaseWithInventoryLedgerParameter.Value = PurchaseWithInventoryTemplateSettings.PurchaseLedger;
                                command.Parameters.Add(PurchaseWithInventoryLedgerParameter);

                                SQLiteParameter SGSTParameter = command.CreateParameter();
                                SGSTParameter.ParameterName = "@SGST";
                                SGSTParameter.Value = PurchaseWithInventoryTemplateSettings.SGST;
                                command.Parameters.Add(SGSTParameter);

                                SQLiteParameter CGSTParameter = command.CreateParameter();
                                CGSTParameter.ParameterName = "@CGST";
                                CGSTParameter.Value = PurchaseWithInventoryTemplateSettings.CGST;
                                command.Parameters.Add(CGSTParameter);

                                SQLiteParameter IGSTParameter = command.CreateParameter();
                                IGSTParameter.ParameterName = "@IGST";
                                IGSTParameter.Value = PurchaseWithInventoryTemplateSettings.IGST;
                                command.Parameters.Add(IGSTParameter);

                                SQLiteParameter CreatedByParameter = command.CreateParameter();
                                CreatedByParameter.ParameterName = "@CreatedBy";
                                // The same userName is stamped on every row of this batch. The
                                // entity's own CreatedBy, if it has one, is not used for inserts.
                                CreatedByParameter.Value = userName;
                                command.Parameters.Add(CreatedByParameter);

                                SQLiteParameter CreatedDateParameter = command.CreateParameter();
                                CreatedDateParameter.ParameterName = "@CreatedDate";
                                // DateTime.Now is local time and is evaluated per row, so rows of
                                // one batch can carry slightly different timestamps. The getters
                                // parse this value back from text.
                                CreatedDateParameter.Value = DateTime.Now;
                                command.Parameters.Add(CreatedDateParameter);
                                // No transaction wraps the loop, so SQLite commits each insert on
                                // its own. If item 3 of 5 fails, rows 1 and 2 stay stored, and the
                                // exception reaches the caller.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding PurchaseWithInventory Template b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// add PurchaseWithInventoryTemplate setting b2b list
        /// </summary>
        /// <param name="PurchaseWithInventoryTemplateGstLedgerSettingsList"></param>
        /// <param name="userName"></param>
        private void AddPurchaseWithInventoryTemplateGstLedgerSettings(List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // The GST ledger table is created before inserting, for the same reason as in the
                // settings insert: a new file must work on first save.
                CreatePurchaseWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // A null or empty list writes nothing and raises no error, but the table
                        // is still created.
                        if (PurchaseWithInventoryTemplateGstLedgerSettingsList != null)
                        {
                            foreach (PurchaseWithInventoryTemplateGstLedgerSettings PurchaseWithInventoryTemplateGstLedgerSettings in PurchaseWithInventoryTemplateGstLedgerSettingsList)
                            {
                                // Only the tax rate, the three GST component values and the audit
                                // columns are stored. Each row is one mapping from a rate to its
                                // SGST, CGST and IGST values.
                                command.CommandText = "INSERT INTO PurchaseWithInventoryTemplateGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The reused command must start each row with a fresh parameter
                                // set; otherwise values from the previous mapping would stay
                                // bound.
                                command.Parameters.Clear();
                                SQLiteParameter TaxRateParameter = command.CreateParameter();
                                TaxRateParameter.ParameterName = "@TaxRate";
                                TaxRateParameter.Value = PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate;
                                command.Parameters.Add(TaxRateParameter);

                                SQLiteParameter SGSTParameter = command.CreateParameter();
                                SGSTParameter.ParameterName = "@SGST";
                                SGSTParameter.Value = PurchaseWithInventoryTemplateGstLedgerSettings.SGST;
                                command.Parameters.Add(SGSTParameter);

                                SQLiteParameter CGSTParameter = command.CreateParameter();
                                CGSTParameter.ParameterName = "@CGST";
                                CGSTParameter.Value = PurchaseWithInventoryTemplateGstLedgerSettings.CGST;
                                command.Parameters.Add(CGSTParameter);

                                SQLiteParameter IGSTParameter = command.CreateParameter();
                                IGSTParameter.ParameterName = "@IGST";
                                IGSTParameter.Value = PurchaseWithInventoryTemplateGstLedgerSettings.IGST;
                                command.Parameters.Add(IGSTParameter);

                                SQLiteParameter CreatedByParameter = command.CreateParameter();
                                CreatedByParameter.ParameterName = "@CreatedBy";
                                CreatedByParameter.Value = userName;
                                command.Parameters.Add(CreatedByParameter);

                                SQLiteParameter CreatedDateParameter = command.CreateParameter();
                                CreatedDateParameter.ParameterName = "@CreatedDate";
                                CreatedDateParameter.Value = DateTime.Now;
                                command.Parameters.Add(CreatedDateParameter);
                                // Each insert is autocommitted. A failure partway leaves the
                                // earlier mappings in the table.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding PurchaseWithInventoryTemplate b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// add PurchaseWithInventoryTemplate setting b2b list
        /// </summary>
        /// <param name="PurchaseWithInventoryTemplateSettingsList"></param>
        /// <param name="PurchaseWithInventoryTemplateGstLedgerSettingsList"></param>
        /// <param name="userName"></param>
        public void AddPurchaseWithInventoryTemplateSettings(List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList, List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                // The order is fixed: the settings rows are written and committed before any GST
                // ledger row. If the second call throws, the settings rows stay saved without
                // their ledger rows.
                AddPurchaseWithInventoryTemplateSettings(PurchaseWithInventoryTemplateSettingsList, userName);
                AddPurchaseWithInventoryTemplateGstLedgerSettings(PurchaseWithInventoryTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception ex)
            {
                // The private method has already logged the same exception, so one failure shows
                // up twice in the log before it is rethrown.
                _logger.Error("Exception while adding PurchaseWithInventory Template setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// delete old PurchaseWithInventoryTemplate template setting
        /// </summary>
        public void DeletePurchaseWithInventoryTemplateSettings()
        {
            try
            {
                // Both tables are created first because a DELETE on a table that does not exist
                // fails with a "no such table" error. This also makes the call work on a file that
                // has never been written.
                CreatePurchaseWithInventoryTemplateSettingsTable();
                CreatePurchaseWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // A DELETE with no WHERE clause removes every row for this company file.
                        // The tables themselves stay.
                        command.CommandText = "DELETE FROM PurchaseWithInventoryTemplateSettings";
                        command.ExecuteNonQuery();

                        // The second DELETE runs as its own autocommit. If it fails, the settings
                        // table has already been emptied while the ledger rows remain.
                        command.CommandText = "DELETE FROM PurchaseWithInventoryTemplateGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting PurchaseWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }



        /// <summary>
        /// get PurchaseWithInventoryTemplate template gst ledger settings b2b
        /// </summary>
        /// <returns></returns>
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                // The list is created before any database work, so a table with no rows gives an
                // empty list, never null.
                List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList = new List<PurchaseWithInventoryTemplateGstLedgerSettings>();

                // Creating the table first means a read before any save returns an empty list
                // instead of failing.
                CreatePurchaseWithInventoryTemplateGstLedgerSettingsTable();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // TaxRate is a TEXT column, so the sort is character by character, not
                        // numeric. For example, "12", "18" and "5" come back in that order,
                        // because '1' sorts before '5'.
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM PurchaseWithInventoryTemplateGstLedgerSettings ORDER BY TaxRate";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // When there are no rows, the loop is skipped and the empty list is
                            // returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    PurchaseWithInventoryTemplateGstLedgerSettings PurchaseWithInventoryTemplateB2bGstLedgerSettings = new PurchaseWithInventoryTemplateGstLedgerSettings();
                                    // NULL cells become null strings instead of throwing from
                                    // GetString. Ordinals 0 to 5 follow the SELECT list above.
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // CreatedDate is read as text and parsed, unlike the other
                                    // columns. It has no IsDBNull guard, but rows written by this
                                    // class always get a CreatedDate.
                                    DateTime createdDate;
                                    // If the text does not parse, TryParse leaves createdDate at
                                    // DateTime.MinValue and the row is still returned. The caller
                                    // cannot tell a bad date from a stored one except by that
                                    // value.
                                    DateTime.TryParse(reader.GetString(5), out createdDate);
                                    PurchaseWithInventoryTemplateB2bGstLedgerSettings.CreatedDate = createdDate;

                                    PurchaseWithInventoryTemplateGstLedgerSettingsList.Add(PurchaseWithInventoryTemplateB2bGstLedgerSettings);
                                }
                            }
                        }
                    }
                }

                // Rows are returned in the SELECT's TaxRate order, not in insertion order.
                return PurchaseWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting PurchaseWithInventory Template gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get the PurchaseWithInventoryTemplate template settings b2b
        /// </summary>
        /// <returns></returns>
        public List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings()
        {
            try
            {
                List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList = new List<PurchaseWithInventoryTemplateSettings>();

                // The table is created first, so a company with no saved template gets an empty
                // list rather than an error.
                CreatePurchaseWithInventoryTemplateSettingsTable();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // In SQLite, NULL sorts below every value, so with DESC the rows without a
                        // state come last. For example, states "West", "East" and NULL come back
                        // in that order. The reader ordinals 0 to 15 below depend on this column
                        // order.
                        command.CommandText = "SELECT IsCommonSupplier, IsAccountingWithInventory, IsCommonPurchaseWithInventoryLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName,  State, TaxRate, VoucherType, SupplierName, PurchaseWithInventoryLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM PurchaseWithInventoryTemplateSettings ORDER BY State DESC";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                // Each row is mapped into a new entity. The ordinals must be kept
                                // in step with the SELECT list if a column is added or moved.
                                while (reader.Read())
                                {
                                    PurchaseWithInventoryTemplateSettings PurchaseWithInventoryTemplateB2bSettings = new PurchaseWithInventoryTemplateSettings();
                                    // The four flag columns at ordinals 0 to 3 are read with
                                    // GetBoolean, without the IsDBNull checks that the text
                                    // columns use.
                                    PurchaseWithInventoryTemplateB2bSettings.IsCommonSupplier = reader.GetBoolean(0);
                                    PurchaseWithInventoryTemplateB2bSettings.IsAccountingWithInventory = reader.GetBoolean(1);
                                    PurchaseWithInventoryTemplateB2bSettings.IsCommonPurchaseLedger = reader.GetBoolean(2);
                                    PurchaseWithInventoryTemplateB2bSettings.IsCommonGstLedger = reader.GetBoolean(3);
                                    PurchaseWithInventoryTemplateB2bSettings.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    PurchaseWithInventoryTemplateB2bSettings.CessLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    // Ordinal 6 is the State column, which is mapped back to
                                    // StateName to match the insert.
                                    PurchaseWithInventoryTemplateB2bSettings.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    PurchaseWithInventoryTemplateB2bSettings.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    PurchaseWithInventoryTemplateB2bSettings.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    PurchaseWithInventoryTemplateB2bSettings.SupplierName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    // Ordinal 10 is the PurchaseWithInventoryLedger column, which
                                    // is mapped back to PurchaseLedger.
                                    PurchaseWithInventoryTemplateB2bSettings.PurchaseLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    PurchaseWithInventoryTemplateB2bSettings.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    PurchaseWithInventoryTemplateB2bSettings.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    PurchaseWithInventoryTemplateB2bSettings.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    PurchaseWithInventoryTemplateB2bSettings.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    DateTime createdDate;
                                    // The timestamp at ordinal 15 is parsed the same way as in the
                                    // GST ledger getter. Text that does not parse yields
                                    // DateTime.MinValue instead of an exception.
                                    DateTime.TryParse(reader.GetString(15), out createdDate);
                                    PurchaseWithInventoryTemplateB2bSettings.CreatedDate = createdDate;

                                    PurchaseWithInventoryTemplateSettingsList.Add(PurchaseWithInventoryTemplateB2bSettings);
                                }
                            }
                        }
                    }
                }

                // The list is never null. With no stored rows it is empty, and otherwise it is
                // ordered by State descending.
                return PurchaseWithInventoryTemplateSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting PurchaseWithInventory template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

    }
}
