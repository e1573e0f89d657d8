/*
 * Saves, clears and loads one company's GSTR-2A ledger settings in a SQLite file kept under that
 * company's folder in the user's roaming application data. The constructor only prepares the
 * folders and a connection string. Each public method then opens its own short-lived connection,
 * runs CREATE TABLE IF NOT EXISTS for every table it touches, and then runs its inserts, deletes
 * or selects. On save, a setting is split into purchase rows keyed by State and tax rows keyed by
 * TaxType, and the getter rebuilds one GSTR2ASetting from both tables. Because adding only
 * appends, replacing stored settings takes DeleteGstr2ASettings followed by AddGstr2ASetting.
 */
using BusinessEntity.GSTR2A;
using LocalDbDataLayer.Interface.GSTR2A;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.GSTR2A
{
    /// <summary>
    /// Data access for one company's GSTR-2A settings. Purchase-ledger and tax-ledger rows live in
    /// two tables of the same SQLite file.
    /// </summary>
    public class Gstr2ASettingDl : IGstr2ASettingDl
    {
        #region Private Members

        /// <summary>
        /// One logger for the class, named after Gstr2ASettingDl. Every method's catch block writes
        /// through it before rethrowing.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled once by the constructor and only read after that. Each method builds a fresh
        /// SQLiteConnection from it, so an instance never holds an open connection between calls,
        /// and several instances for the same company all point at the same file.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        /// The folder layout matches the other local stores, so every per-company file sits under
        /// the same company-id folder.
        /// </summary>
        public Gstr2ASettingDl(Guid companyId)
        {
            // ApplicationData is the current user's roaming folder, so two Windows users on one
            // machine keep separate settings for the same company id.
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The shared parent folder for all per-company stores is ensured first.
            // Directory.CreateDirectory also builds missing parents, so the later call alone would
            // produce the same tree.
            if (!Directory.Exists(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // Guid.ToString() gives the 36-character hyphenated form, so a given company id always
            // maps to the same folder and so to the same database file.
            var tallyDb = Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // Nothing in the constructor is inside a try block, so a folder that cannot be created
            // throws straight to whoever constructs this class, with no log entry.
            if (!Directory.Exists(tallyDb))
            {
                Directory.CreateDirectory(tallyDb);
            }
            // No file or table is created in the constructor, so building an instance for a
            // company that never saves settings leaves only the folders behind.
            var localDbFile = Path.Combine(tallyDb, $"GSTR2ASettings.db");
            // Pooling=false releases the file after each call. FailIfMissing=false creates the
            // file on first use.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFile + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Appends to both tables and never replaces rows. Saving again without
        /// DeleteGstr2ASettings first duplicates the settings. Both tables are created before any
        /// insert, so either list may be empty or null. A null setting only ensures the tables
        /// exist.
        /// </summary>
        public void AddGstr2ASetting(GSTR2ASetting gstr2ASetting, string userName)
        {
            // Any failure from opening the file, creating the tables or inserting a row lands in
            // the catch below. Statements run without an explicit transaction, so rows inserted
            // before the failing one stay in the file.
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    // One command object serves both CREATE statements and every INSERT in this
                    // call. Each statement replaces CommandText before it runs, so the order of
                    // the assignments below matters.
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // The purchase table name is plural, while the tax table name is singular.
                        // Every statement must use these exact spellings, or SQLite reports the
                        // table as missing.
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2APurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // IF NOT EXISTS leaves an existing table untouched, so editing the column
                        // list here does not change files that already have the table. An INSERT
                        // or SELECT naming a newly added column would then fail on those older
                        // files.
                        sqliteCommand.ExecuteNonQuery();

                        // The tax table has no 0% column but has a Cess column, so its shape
                        // differs from the purchase table. The two row types are not
                        // interchangeable.
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2ATaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Both CREATE statements run before the null check, so even a call with
                        // nothing to save leaves a file holding both empty tables.
                        sqliteCommand.ExecuteNonQuery();

                        // With a null setting, the method returns after the two CREATE statements
                        // without writing a row and without an exception.
                        if (gstr2ASetting != null)
                        {
                            // Each ledger list is written independently. One empty list does not
                            // stop the other from being saved.
                            if (gstr2ASetting.Gstr2APurchaseLedgerSettings != null && gstr2ASetting.Gstr2APurchaseLedgerSettings.Any())
                            {
                                // Rows are inserted in list order, one statement each. Saving 3
                                // purchase rows and 2 tax rows runs 2 CREATE and 5 INSERT
                                // statements. Saving the same setting again without a delete
                                // leaves 6 purchase rows and 4 tax rows, and the getter returns
                                // all of them.
                                foreach (var gstr2APurchaseLedgerSetting in gstr2ASetting.Gstr2APurchaseLedgerSettings)
                                {
                                    // The command is shared across all rows of both tables in this
                                    // call, so its parameters are cleared before each row.
                                    sqliteCommand.CommandText = @"INSERT INTO GSTR2APurchaseLedgerSettings(State, Purchase0Pct, Purchase3Pct, Purchase5Pct, Purchase12Pct, Purchase18Pct,  Purchase28Pct, CreatedBy, CreatedDate) VALUES(@State, @Purchase0Pct, @Purchase3Pct, @Purchase5Pct, @Purchase12Pct, @Purchase18Pct, @Purchase28Pct, @CreatedBy, @CreatedDate)";
                                    sqliteCommand.Parameters.Clear();

                                    // Parameter names here match the @ placeholders in the INSERT
                                    // text, which is how each value reaches its column.
                                    var state = sqliteCommand.CreateParameter();
                                    state.ParameterName = "@State";
                                    // Values bind by parameter name, so their order here does not
                                    // matter. Only the SELECT in the getter ties columns to
                                    // ordinals: State at 0 and Purchase0Pct through Purchase28Pct
                                    // at 1 to 6.
                                    state.Value = gstr2APurchaseLedgerSetting.State;
                                    sqliteCommand.Parameters.Add(state);

                                    var purchase0Pct = sqliteCommand.CreateParameter();
                                    purchase0Pct.ParameterName = "@Purchase0Pct";
                                    purchase0Pct.Value = gstr2APurchaseLedgerSetting.Purchase0Pct;
                                    sqliteCommand.Parameters.Add(purchase0Pct);

                                    var purchase3Pct = sqliteCommand.CreateParameter();
                                    purchase3Pct.ParameterName = "@Purchase3Pct";
                                    purchase3Pct.Value = gstr2APurchaseLedgerSetting.Purchase3Pct;
                                    sqliteCommand.Parameters.Add(purchase3Pct);

                                    var purchase5Pct = sqliteCommand.CreateParameter();
                                    purchase5Pct.ParameterName = "@Purchase5Pct";
                                    purchase5Pct.Value = gstr2APurchaseLedgerSetting.Purchase5Pct;
                                    sqliteCommand.Parameters.Add(purchase5Pct);

                                    var purchase12Pct = sqliteCommand.CreateParameter();
                                    purchase12Pct.ParameterName = "@Purchase12Pct";
                                    purchase12Pct.Value = gstr2APurchaseLedgerSetting.Purchase12Pct;
                                    sqliteCommand.Parameters.Add(purchase12Pct);

                                    var purchase18Pct = sqliteCommand.CreateParameter();
                                    purchase18Pct.ParameterName = "@Purchase18Pct";
                                    purchase18Pct.Value = gstr2APurchaseLedgerSetting.Purchase18Pct;
                                    sqliteCommand.Parameters.Add(purchase18Pct);

                                    var purchase28Pct = sqliteCommand.CreateParameter();
                                    purchase28Pct.ParameterName = "@Purchase28Pct";
                                    purchase28Pct.Value = gstr2APurchaseLedgerSetting.Purchase28Pct;
                                    sqliteCommand.Parameters.Add(purchase28Pct);

                                    var createdBy = sqliteCommand.CreateParameter();
                                    createdBy.ParameterName = "@CreatedBy";
                                    // userName is the same for every row of this call. The getter
                                    // reads CreatedBy with GetString and no null check, so this
                                    // column needs a non-NULL value in every row for later loads
                                    // to succeed.
                                    createdBy.Value = userName;
                                    sqliteCommand.Parameters.Add(createdBy);

                                    var createdDate = sqliteCommand.CreateParameter();
                                    createdDate.ParameterName = "@CreatedDate";
                                    // Local time. It is read back through the current culture's
                                    // date parsing.
                                    createdDate.Value = DateTime.Now;
                                    sqliteCommand.Parameters.Add(createdDate);

                                    // The row count returned by ExecuteNonQuery is ignored. An
                                    // error from SQLite surfaces as an exception and ends the
                                    // loop, skipping the remaining purchase rows and every tax
                                    // row.
                                    sqliteCommand.ExecuteNonQuery();
                                }
                            }

                            // Tax rows are written only after every purchase row has succeeded,
                            // since an exception in the loop above leaves this block unreached.
                            if (gstr2ASetting.Gstr2ATaxLedgerSettings != null && gstr2ASetting.Gstr2ATaxLedgerSettings.Any())
                            {
                                foreach (var gstr2ATaxLedgerSetting in gstr2ASetting.Gstr2ATaxLedgerSettings)
                                {
                                    // Column order here must match the SELECT in
                                    // GetGstr2ASettings, because the reader maps columns by index.
                                    sqliteCommand.CommandText = @"INSERT INTO GSTR2ATaxLedgerSetting(TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct,  Rate28Pct, Cess, CreatedBy, CreatedDate) VALUES(@TaxType, @Rate3Pct, @Rate5Pct, @Rate12Pct, @Rate18Pct, @Rate28Pct, @Cess, @CreatedBy, @CreatedDate)";
                                    sqliteCommand.Parameters.Clear();

                                    var taxType = sqliteCommand.CreateParameter();
                                    taxType.ParameterName = "@TaxType";
                                    // TaxType plays the role that State plays for purchase rows:
                                    // it is the first column, and the getter reads it at ordinal
                                    // 0.
                                    taxType.Value = gstr2ATaxLedgerSetting.TaxType;
                                    sqliteCommand.Parameters.Add(taxType);

                                    var rate3Pct = sqliteCommand.CreateParameter();
                                    rate3Pct.ParameterName = "@Rate3Pct";
                                    rate3Pct.Value = gstr2ATaxLedgerSetting.Rate3Pct;
                                    sqliteCommand.Parameters.Add(rate3Pct);

                                    var rate5Pct = sqliteCommand.CreateParameter();
                                    rate5Pct.ParameterName = "@Rate5Pct";
                                    rate5Pct.Value = gstr2ATaxLedgerSetting.Rate5Pct;
                                    sqliteCommand.Parameters.Add(rate5Pct);

                                    var rate12Pct = sqliteCommand.CreateParameter();
                                    rate12Pct.ParameterName = "@Rate12Pct";
                                    rate12Pct.Value = gstr2ATaxLedgerSetting.Rate12Pct;
                                    sqliteCommand.Parameters.Add(rate12Pct);

                                    var rate18Pct = sqliteCommand.CreateParameter();
                                    rate18Pct.ParameterName = "@Rate18Pct";
                                    rate18Pct.Value = gstr2ATaxLedgerSetting.Rate18Pct;
                                    sqliteCommand.Parameters.Add(rate18Pct);

                                    var rate28Pct = sqliteCommand.CreateParameter();
                                    rate28Pct.ParameterName = "@Rate28Pct";
                                    rate28Pct.Value = gstr2ATaxLedgerSetting.Rate28Pct;
                                    sqliteCommand.Parameters.Add(rate28Pct);

                                    var cess = sqliteCommand.CreateParameter();
                                    cess.ParameterName = "@Cess";
                                    // Cess is the last data column bound and sits at ordinal 6 in
                                    // the getter's SELECT, after the five rate columns.
                                    cess.Value = gstr2ATaxLedgerSetting.Cess;
                                    sqliteCommand.Parameters.Add(cess);

                                    var createdBy = sqliteCommand.CreateParameter();
                                    createdBy.ParameterName = "@CreatedBy";
                                    // As with purchase rows, every tax row in this call shares one
                                    // CreatedBy value.
                                    createdBy.Value = userName;
                                    sqliteCommand.Parameters.Add(createdBy);

                                    var createdDate = sqliteCommand.CreateParameter();
                                    createdDate.ParameterName = "@CreatedDate";
                                    // DateTime.Now is read per row, so rows saved in one call can
                                    // carry timestamps a few ticks apart rather than one shared
                                    // value.
                                    createdDate.Value = DateTime.Now;
                                    sqliteCommand.Parameters.Add(createdDate);

                                    // Each insert runs on its own, so a failure here leaves all
                                    // purchase rows and the earlier tax rows of this call in the
                                    // file.
                                    sqliteCommand.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message text comes from ExceptionUtility.GetExceptionDetail. The bare throw
                // below rethrows the same exception with its original stack trace.
                _logger.Error($"Exception while adding gstr 2A setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Clears both tables. Each table is created before its delete so that a new or partly
        /// created file does not fail. The two deletes are not atomic, so a failure between them
        /// leaves tax rows in place.
        /// </summary>
        public void DeleteGstr2ASettings()
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2APurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = @"DELETE FROM GSTR2APurchaseLedgerSettings";
                        // A DELETE without WHERE removes every purchase row in this file. Other
                        // companies are untouched because each has its own file.
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2ATaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = @"DELETE FROM GSTR2ATaxLedgerSetting";
                        // After this, GetGstr2ASettings returns a setting whose two lists are
                        // empty until AddGstr2ASetting writes new rows.
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller receives the exception but cannot tell from it whether the purchase
                // table was already cleared.
                _logger.Error($"Exception while deleting  gstr 2A setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Always returns a setting object, with both lists filled from their tables, and empty
        /// lists when a table has no rows. It assumes GSTR2ASetting creates both lists itself,
        /// since rows are added without creating them here.
        /// </summary>
        public GSTR2ASetting GetGstr2ASettings()
        {
            try
            {
                // The inner handler logs the failure, and the outer handler logs it again after
                // the rethrow, so one failure gives two log entries.
                try
                {
                    // The result object exists before the connection opens, but it is returned
                    // only after both tables have been read. Any exception discards it, so callers
                    // never get a half-filled setting.
                    var gstr2aSetting = new GSTR2ASetting();
                    using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                    {
                        // For a company with no file yet, opening creates an empty file, and the
                        // CREATE statements give it both tables, so the first load returns empty
                        // lists instead of failing.
                        sqliteConnection.Open();
                        using (var sqliteCommand = sqliteConnection.CreateCommand())
                        {
                            sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2APurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            sqliteCommand.ExecuteNonQuery();

                            // Reads by ordinal: columns 0 to 6 are State and the rate ledgers, 7
                            // is CreatedBy and 8 is CreatedDate. Changing the SELECT order shifts
                            // every index below.
                            sqliteCommand.CommandText = @"SELECT State, Purchase0Pct, Purchase3Pct, Purchase5Pct, Purchase12Pct, Purchase18Pct,  Purchase28Pct, CreatedBy, CreatedDate FROM GSTR2APurchaseLedgerSettings";
                            // Rows come back in whatever order SQLite chooses, since the SELECT
                            // has no ORDER BY, so callers should not rely on list order matching
                            // save order.
                            using (SQLiteDataReader reader = sqliteCommand.ExecuteReader())
                            {
                                // With no rows, the loop is skipped and
                                // Gstr2APurchaseLedgerSettings stays as the GSTR2ASetting
                                // constructor left it.
                                if (reader.HasRows)
                                {
                                    // Read moves forward one row per pass and returns false after
                                    // the last row, so each stored purchase row becomes exactly
                                    // one list entry.
                                    while (reader.Read())
                                    {
                                        // A new object is created for each row, so every entry in
                                        // the list is independent of the others.
                                        var gstr2aPurchaseLedgerSetting = new GSTR2APurchaseLedgerSetting();

                                        // NULL ledger names become empty strings so callers never
                                        // see null for these fields.
                                        if (!reader.IsDBNull(0))
                                        {
                                            gstr2aPurchaseLedgerSetting.State = reader.GetString(0);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.State = string.Empty;
                                        }
                                        if (!reader.IsDBNull(1))
                                        {
                                            // The six rate columns follow the same pattern as
                                            // State, one ordinal each: Purchase0Pct at 1 through
                                            // Purchase28Pct at 6.
                                            gstr2aPurchaseLedgerSetting.Purchase0Pct = reader.GetString(1);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase0Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(2))
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase3Pct = reader.GetString(2);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase3Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(3))
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase5Pct = reader.GetString(3);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase5Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(4))
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase12Pct = reader.GetString(4);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase12Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(5))
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase18Pct = reader.GetString(5);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase18Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(6))
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase28Pct = reader.GetString(6);
                                        }
                                        else
                                        {
                                            gstr2aPurchaseLedgerSetting.Purchase28Pct = string.Empty;
                                        }
                                        // CreatedBy and CreatedDate are read without a null check.
                                        // A row with either one NULL throws and aborts the whole
                                        // load.
                                        gstr2aPurchaseLedgerSetting.CreatedBy = reader.GetString(7);
                                        // A date that fails to parse becomes DateTime.MinValue.
                                        DateTime.TryParse(reader.GetString(8), out DateTime createdDate);
                                        gstr2aPurchaseLedgerSetting.CreatedDate = createdDate;
                                        // Duplicate rows from repeated saves are not merged here.
                                        // Two stored rows for the same State produce two entries.
                                        gstr2aSetting.Gstr2APurchaseLedgerSettings.Add(gstr2aPurchaseLedgerSetting);
                                    }
                                }
                            }
                        }

                        // A second command is used for the tax table so that the first reader is
                        // fully disposed before the next query runs on the same connection.
                        using (var sqliteCommand = sqliteConnection.CreateCommand())
                        {
                            // The tax table is created here as well, so a file that has the
                            // purchase table but not the tax table still loads, with an empty tax
                            // list.
                            sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR2ATaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            sqliteCommand.ExecuteNonQuery();

                            // Ordinals 0 to 6 are TaxType, the rates and Cess; 7 and 8 are the
                            // audit columns, as in the purchase query.
                            sqliteCommand.CommandText = @"SELECT TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct, Rate28Pct, Cess, CreatedBy, CreatedDate FROM GSTR2ATaxLedgerSetting";
                            // The tax table is read only after the purchase reader has closed. The
                            // purchase list is already complete at this point.
                            using (SQLiteDataReader reader = sqliteCommand.ExecuteReader())
                            {
                                // With no rows, Gstr2ATaxLedgerSettings stays as GSTR2ASetting
                                // created it, while the purchase list keeps what was read above.
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        // Built the same way as the purchase row, but the rate
                                        // properties start at 3 percent and end with Cess.
                                        var gstr2aTaxLedgerSetting = new GSTR2ATaxLedgerSetting();

                                        // As with purchase rows, a NULL ledger name is read back
                                        // as an empty string.
                                        if (!reader.IsDBNull(0))
                                        {
                                            gstr2aTaxLedgerSetting.TaxType = reader.GetString(0);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.TaxType = string.Empty;
                                        }
                                        if (!reader.IsDBNull(1))
                                        {
                                            // Rate3Pct through Rate28Pct come from ordinals 1 to 5
                                            // in SELECT order. The tax table has no 0 percent
                                            // column, so each of these ordinals is one lower than
                                            // the matching purchase rate.
                                            gstr2aTaxLedgerSetting.Rate3Pct = reader.GetString(1);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Rate3Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(2))
                                        {
                                            gstr2aTaxLedgerSetting.Rate5Pct = reader.GetString(2);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Rate5Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(3))
                                        {
                                            gstr2aTaxLedgerSetting.Rate12Pct = reader.GetString(3);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Rate12Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(4))
                                        {
                                            gstr2aTaxLedgerSetting.Rate18Pct = reader.GetString(4);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Rate18Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(5))
                                        {
                                            gstr2aTaxLedgerSetting.Rate28Pct = reader.GetString(5);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Rate28Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(6))
                                        {
                                            gstr2aTaxLedgerSetting.Cess = reader.GetString(6);
                                        }
                                        else
                                        {
                                            gstr2aTaxLedgerSetting.Cess = string.Empty;
                                        }
                                        // The same rule applies as for purchase rows: a NULL
                                        // CreatedBy throws here, and the exception also discards
                                        // the purchase entries already read, along with the result
                                        // object.
                                        gstr2aTaxLedgerSetting.CreatedBy = reader.GetString(7);
                                        // An unparsable date falls back to DateTime.MinValue here
                                        // too.
                                        DateTime.TryParse(reader.GetString(8), out DateTime createdDate);
                                        gstr2aTaxLedgerSetting.CreatedDate = createdDate;
                                        gstr2aSetting.Gstr2ATaxLedgerSettings.Add(gstr2aTaxLedgerSetting);
                                    }
                                }
                            }
                        }
                    }

                    // The connection and both readers are disposed by this point, so the returned
                    // object holds plain values and no database resources.
                    return gstr2aSetting;
                }
                catch (Exception ex)
                {
                    // The inner handler logs with its own message and rethrows to the outer
                    // handler below.
                    _logger.Error($"Exception while getting amazon settings b2A. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                    throw;
                }
            }
            catch (Exception ex)
            {
                // The second log entry is written here, and then the same exception goes to the
                // caller, so GetGstr2ASettings either returns a setting or throws, never null.
                _logger.Error($"Exception while getting GSTR2A setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion
    }
}
