/*
 * Saves, clears and loads one company's GSTR2B ledger mappings in a local SQLite file. The
 * constructor turns the company Guid into a file path and keeps only a connection string. Every
 * public method opens its own short-lived connection with that string, creates both tables if they
 * are missing, does its work and closes. Add appends purchase-ledger rows and then tax-ledger
 * rows, Delete empties both tables, and Get reads them back into one GSTR2BSetting, purchase rows
 * first. Because Add only appends, replacing the stored settings needs Delete before Add, and
 * every failure in these methods is logged and rethrown unchanged.
 */
using System;
using System.IO;
using System.Reflection;
using BusinessEntity.GSTR2B;
using System.Linq;
using LocalDbDataLayer.Interface.GSTR2B;
using log4net;
using LocalDbDataLayer.BankTemplate;
using System.Data.SQLite;
using Utility;


namespace LocalDbDataLayer.GSTR2B
{
    /// <summary>
    /// Stores the purchase-ledger and tax-ledger mappings for one company in its own SQLite file
    /// under the user's roaming application data folder.
    /// </summary>
    public class Gstr2BSettingDl : IGstr2BSettingDl
    {
        /// <summary>
        /// The logger is named after this class: the initializer runs inside the constructor, so
        /// GetCurrentMethod returns the constructor and its DeclaringType is Gstr2BSettingDl. Log
        /// entries from every method below therefore carry this class's name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is the only per-instance state. The constructor sets it once and nothing changes it
        /// afterwards, so every call on one instance targets the same file, and no connection is
        /// kept open between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Creates the folder chain on construction, so every later call can assume the directory
        /// exists. The database file itself is created by SQLite on the first Open.
        /// </summary>
        public Gstr2BSettingDl(Guid companyId)
        {
            // ApplicationData is the current Windows user's roaming application data folder. Each
            // user account therefore keeps separate settings for the same company and does not see
            // another account's rows.
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // CreateDirectory also creates missing parents, so this parent check and the company
            // check below only keep the calls explicit.
            if (!Directory.Exists(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                // The constructor has no try/catch, so a permission or IO failure while creating
                // folders reaches the caller as the raw exception without a log entry, unlike
                // failures inside the methods below.
                Directory.CreateDirectory(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally"));
            }
            // Each company gets its own folder named by its Guid, so settings never mix between
            // companies.
            string companyFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // A Guid prints as 32 hex digits in five hyphen-separated groups, 36 characters in
            // all, so the same companyId always yields the same folder name and the same database
            // file.
            if (!Directory.Exists(companyFolderPath))
            {
                // This runs only on first use for a company. A later construction finds the folder
                // and reuses the existing database file together with any rows already in it.
                Directory.CreateDirectory(companyFolderPath);
            }
            // The file name is fixed, so a company has exactly one settings database, shared by
            // all instances built with the same companyId. The path is wrapped in double quotes in
            // the connection string below, so a profile folder containing spaces stays one value.
            string localDatabasePath = Path.Combine(companyFolderPath, "GSTR2BSettings.db");
            // FailIfMissing=false lets Open create an empty file. Pooling=false means each dispose
            // closes the file handle. BinaryGUID=False stores any Guid values as text.
            localDbConnectionString = string.Format("Data Source=\"" + localDatabasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows and never replaces them. The tables have no key, so saving the same mapping
        /// twice keeps both rows. To replace the settings, call DeleteGstr2BSettings first.
        /// </summary>
        public void AddGstr2BSetting(GSTR2BSetting gstr2BSetting, string userName)
        {
            // The try covers opening, table creation and every insert, so any failure among them
            // reaches the single catch at the end of the method.
            try
            {
                // Each call gets a fresh connection, disposed when the block ends even if an
                // insert throws. Add, Delete and Get can therefore be called in any order on the
                // same instance.
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    // SQLite creates the missing file but not missing folders. If the company
                    // folder was removed after construction, Open fails here and the exception
                    // goes to the catch.
                    conn.Open();
                    // One command object is reused for both CREATE statements and every INSERT.
                    // Only CommandText and the parameter collection change between executions.
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Both tables are created here because Add, Delete and Get may each be the
                        // first call on a new file. The three copies of these CREATE statements
                        // must stay identical.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BPurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // CREATE TABLE IF NOT EXISTS does nothing when the table already exists,
                        // even if its columns differ. Editing the column list here therefore has
                        // no effect on database files created earlier.
                        cmd.ExecuteNonQuery();
                        // The tax table name ends in Setting, without the s of the purchase table.
                        // Add, Delete and Get all use exactly these two names, so renaming a table
                        // means changing every copy.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                        // A null setting object, or empty lists, still leaves both tables created
                        // and inserts nothing.
                        if (gstr2BSetting != null)
                        {
                            // The null check must come before Any, because Any on a null sequence
                            // throws ArgumentNullException. An empty list simply skips the loop.
                            if (gstr2BSetting.Gstr2BPurchaseLedgerSettings != null && gstr2BSetting.Gstr2BPurchaseLedgerSettings.Any())
                            {
                                // Rows are inserted in list order. The whole purchase list is
                                // written before the tax list is touched, so a failure here leaves
                                // no tax rows from this call.
                                foreach (GSTR2BPurchaseLedgerSetting purchaseLedgerSetting in gstr2BSetting.Gstr2BPurchaseLedgerSettings)
                                {
                                    // All seven columns are TEXT, so the values saved per rate are
                                    // strings, not numbers.
                                    cmd.CommandText = "INSERT INTO GSTR2BPurchaseLedgerSettings(State, Purchase0Pct, Purchase3Pct, Purchase5Pct, Purchase12Pct, Purchase18Pct,  Purchase28Pct, CreatedBy, CreatedDate) VALUES(@State, @Purchase0Pct, @Purchase3Pct, @Purchase5Pct, @Purchase12Pct, @Purchase18Pct, @Purchase28Pct, @CreatedBy, @CreatedDate)";
                                    // Clear is needed because the command is reused. Without it,
                                    // each row would add another set of parameters with the same
                                    // names on top of the previous row's set.
                                    cmd.Parameters.Clear();

                                    // Parameters bind by name, so the order of these Add calls
                                    // need not follow the column order in the INSERT. Each
                                    // ParameterName must match a placeholder in CommandText, and
                                    // the variable names play no part in binding.
                                    SQLiteParameter gstrCompanyDealerTypeMapping = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMapping.ParameterName = "@State";
                                    gstrCompanyDealerTypeMapping.Value = purchaseLedgerSetting.State;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMapping);

                                    // Values go in as parameters rather than being pasted into the
                                    // SQL text, so a state or ledger name containing quotes is
                                    // stored exactly as given.
                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase0Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase0Pct.ParameterName = "@Purchase0Pct";
                                    gstrCompanyDealerTypeMappingPurchase0Pct.Value = purchaseLedgerSetting.Purchase0Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase0Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase3Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase3Pct.ParameterName = "@Purchase3Pct";
                                    gstrCompanyDealerTypeMappingPurchase3Pct.Value = purchaseLedgerSetting.Purchase3Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase3Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase5Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase5Pct.ParameterName = "@Purchase5Pct";
                                    gstrCompanyDealerTypeMappingPurchase5Pct.Value = purchaseLedgerSetting.Purchase5Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase5Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase12Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase12Pct.ParameterName = "@Purchase12Pct";
                                    gstrCompanyDealerTypeMappingPurchase12Pct.Value = purchaseLedgerSetting.Purchase12Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase12Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase18Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase18Pct.ParameterName = "@Purchase18Pct";
                                    gstrCompanyDealerTypeMappingPurchase18Pct.Value = purchaseLedgerSetting.Purchase18Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase18Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase28Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase28Pct.ParameterName = "@Purchase28Pct";
                                    gstrCompanyDealerTypeMappingPurchase28Pct.Value = purchaseLedgerSetting.Purchase28Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase28Pct);

                                    // The same userName is written on every row of this call,
                                    // purchase and tax rows alike.
                                    SQLiteParameter createdBy = cmd.CreateParameter();
                                    createdBy.ParameterName = "@CreatedBy";
                                    createdBy.Value = userName;
                                    cmd.Parameters.Add(createdBy);

                                    // DateTime.Now is read again for each row, so rows saved by
                                    // one call can carry slightly different timestamps.
                                    SQLiteParameter createdDate = cmd.CreateParameter();
                                    createdDate.ParameterName = "@CreatedDate";
                                    // Local time is stored. Readers parse it back with
                                    // DateTime.TryParse.
                                    createdDate.Value = DateTime.Now;
                                    cmd.Parameters.Add(createdDate);

                                    // Each row is inserted as a separate statement with no
                                    // transaction. A failure partway keeps the rows already
                                    // written.
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            // This list is checked on its own, apart from the purchase list, so a
                            // setting with only tax rows or only purchase rows is stored as given.
                            if (gstr2BSetting.Gstr2BTaxLedgerSettings != null && gstr2BSetting.Gstr2BTaxLedgerSettings.Any())
                            {
                                // Tax rows reuse the command left over from the purchase loop,
                                // following the same per-row pattern.
                                foreach (GSTR2BTaxLedgerSetting taxLedgerSetting in gstr2BSetting.Gstr2BTaxLedgerSettings)
                                {
                                    // Tax-ledger rows have no 0% column. They have a Cess column
                                    // instead, so the seven values line up differently from the
                                    // purchase rows.
                                    cmd.CommandText = "INSERT INTO GSTR2BTaxLedgerSetting(TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct,  Rate28Pct, Cess, CreatedBy, CreatedDate) VALUES(@TaxType, @Rate3Pct, @Rate5Pct, @Rate12Pct, @Rate18Pct, @Rate28Pct, @Cess, @CreatedBy, @CreatedDate)";
                                    // Here Clear also drops the last purchase row's parameters,
                                    // which would otherwise still be attached to the shared
                                    // command.
                                    cmd.Parameters.Clear();

                                    // These variables keep the purchase loop's names. The
                                    // ParameterName strings decide where each value goes: TaxType,
                                    // then Rate3Pct through Rate28Pct, then Cess.
                                    SQLiteParameter gstrCompanyDealerTypeMapping = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMapping.ParameterName = "@TaxType";
                                    gstrCompanyDealerTypeMapping.Value = taxLedgerSetting.TaxType;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMapping);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase0Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase0Pct.ParameterName = "@Rate3Pct";
                                    gstrCompanyDealerTypeMappingPurchase0Pct.Value = taxLedgerSetting.Rate3Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase0Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase3Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase3Pct.ParameterName = "@Rate5Pct";
                                    gstrCompanyDealerTypeMappingPurchase3Pct.Value = taxLedgerSetting.Rate5Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase3Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase5Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase5Pct.ParameterName = "@Rate12Pct";
                                    gstrCompanyDealerTypeMappingPurchase5Pct.Value = taxLedgerSetting.Rate12Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase5Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase12Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase12Pct.ParameterName = "@Rate18Pct";
                                    gstrCompanyDealerTypeMappingPurchase12Pct.Value = taxLedgerSetting.Rate18Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase12Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase18Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase18Pct.ParameterName = "@Rate28Pct";
                                    gstrCompanyDealerTypeMappingPurchase18Pct.Value = taxLedgerSetting.Rate28Pct;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase18Pct);

                                    SQLiteParameter gstrCompanyDealerTypeMappingPurchase28Pct = cmd.CreateParameter();
                                    gstrCompanyDealerTypeMappingPurchase28Pct.ParameterName = "@Cess";
                                    gstrCompanyDealerTypeMappingPurchase28Pct.Value = taxLedgerSetting.Cess;
                                    cmd.Parameters.Add(gstrCompanyDealerTypeMappingPurchase28Pct);

                                    SQLiteParameter createdBy = cmd.CreateParameter();
                                    createdBy.ParameterName = "@CreatedBy";
                                    createdBy.Value = userName;
                                    cmd.Parameters.Add(createdBy);

                                    SQLiteParameter createdDate = cmd.CreateParameter();
                                    createdDate.ParameterName = "@CreatedDate";
                                    createdDate.Value = DateTime.Now;
                                    cmd.Parameters.Add(createdDate);

                                    // As with the purchase rows, SQLite commits each tax row by
                                    // itself as soon as this statement finishes, because no
                                    // transaction is open.
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the error and rethrows the original exception, so callers still see the
                // failure.
                _logger.Error($"Exception while adding gstr 2b setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // A bare throw rethrows the same exception object with its original stack trace,
                // rather than starting a new trace at this line.
                throw;
            }
        }

        /// <summary>
        /// Empties both tables but keeps the file and the schema. The tables are created first so
        /// that DELETE cannot fail on a file that has never been written.
        /// </summary>
        public void DeleteGstr2BSettings()
        {
            // Unlike Add there is no per-row work. Four statements run in a fixed order on one
            // connection: create purchase table, empty it, create tax table, empty it.
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Calling Delete on a company that has no file yet creates the file and
                        // both empty tables, so the file always exists afterwards.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BPurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // DELETE with no WHERE clause removes every row. The file holds only this
                        // company's data, so that clears the company's purchase mappings. The $
                        // string has no placeholders, so its text is fixed.
                        cmd.CommandText = $"DELETE FROM GSTR2BPurchaseLedgerSettings";
                        cmd.ExecuteNonQuery();

                        // The purchase table has already been emptied and committed by now. If
                        // anything from here on fails, the purchase rows are gone while the tax
                        // rows remain.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = $"DELETE FROM GSTR2BTaxLedgerSetting";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting  gstr 2b setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a setting object whose lists hold every stored row. An empty or new file gives
        /// empty lists rather than null, provided GSTR2BSetting creates its lists itself.
        /// </summary>
        public GSTR2BSetting GetGstr2BSettings()
        {
            // The outer try encloses only the inner try, so the only exceptions it sees are those
            // the inner catch has logged and rethrown.
            try
            {
                try
                {
                    // The result object is built up across both reads and returned only after both
                    // succeed. A failure in either read discards it, and the caller gets no
                    // partial result.
                    GSTR2BSetting gstr2BSetting = new GSTR2BSetting();
                    // One connection serves both reads and is closed when this block ends, before
                    // the result is returned.
                    using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            // Reading also creates the file and the purchase table if they are
                            // missing, so a Get on a new company leaves an empty database on disk.
                            cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BPurchaseLedgerSettings(State TEXT, Purchase0Pct TEXT, Purchase3Pct TEXT, Purchase5Pct TEXT, Purchase12Pct TEXT, Purchase18Pct TEXT, Purchase28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            cmd.ExecuteNonQuery();

                            // The column order in this SELECT fixes the ordinals 0 to 8 used
                            // below, so adding or moving a column means renumbering every IsDBNull
                            // and GetString index. There is no ORDER BY, so SQLite does not
                            // guarantee that rows come back in insertion order.
                            cmd.CommandText = "SELECT State, Purchase0Pct, Purchase3Pct, Purchase5Pct, Purchase12Pct, Purchase18Pct,  Purchase28Pct, CreatedBy, CreatedDate FROM GSTR2BPurchaseLedgerSettings";
                            using (SQLiteDataReader reader = cmd.ExecuteReader())
                            {
                                // HasRows only skips the loop. When there are no rows, Read
                                // returns false at once anyway.
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        // A new object is built for each row, so no two list
                                        // entries share an instance.
                                        GSTR2BPurchaseLedgerSetting purchaseLedgerSetting = new GSTR2BPurchaseLedgerSetting();

                                        // A NULL in any mapping column becomes an empty string, so
                                        // callers never receive null from these fields.
                                        if (!reader.IsDBNull(0))
                                        {
                                            purchaseLedgerSetting.State = reader.GetString(0);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.State = string.Empty;
                                        }

                                        if (!reader.IsDBNull(1))
                                        {
                                            purchaseLedgerSetting.Purchase0Pct = reader.GetString(1);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase0Pct = string.Empty;
                                        }

                                        if (!reader.IsDBNull(2))
                                        {
                                            purchaseLedgerSetting.Purchase3Pct = reader.GetString(2);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase3Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(3))
                                        {
                                            purchaseLedgerSetting.Purchase5Pct = reader.GetString(3);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase5Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(4))
                                        {
                                            purchaseLedgerSetting.Purchase12Pct = reader.GetString(4);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase12Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(5))
                                        {
                                            purchaseLedgerSetting.Purchase18Pct = reader.GetString(5);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase18Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(6))
                                        {
                                            purchaseLedgerSetting.Purchase28Pct = reader.GetString(6);
                                        }
                                        else
                                        {
                                            purchaseLedgerSetting.Purchase28Pct = string.Empty;
                                        }

                                        // CreatedBy and CreatedDate are read without a NULL check.
                                        // Add always supplies userName and DateTime.Now for them,
                                        // so rows from Add only have a NULL CreatedBy when
                                        // userName was null.
                                        purchaseLedgerSetting.CreatedBy = reader.GetString(7);
                                        // If the stored text does not parse, TryParse leaves
                                        // createdDate at DateTime.MinValue, so the row is still
                                        // returned.
                                        DateTime.TryParse(reader.GetString(8), out DateTime createdDate);
                                        purchaseLedgerSetting.CreatedDate = createdDate;

                                        // Rows are appended to the list already on gstr2BSetting
                                        // and never deduplicated, so a mapping that Add saved
                                        // twice appears twice here.
                                        gstr2BSetting.Gstr2BPurchaseLedgerSettings.Add(purchaseLedgerSetting);
                                    }
                                }
                            }
                        }

                        // A second command is used after the first reader has been disposed, so
                        // the two reads never overlap on one connection.
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "CREATE TABLE IF NOT EXISTS GSTR2BTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            // The purchase read above does not create this table, so the
                            // create-if-missing step is repeated before the tax SELECT.
                            cmd.ExecuteNonQuery();

                            // Here the ordinals are TaxType at 0, the five rate columns at 1 to 5,
                            // Cess at 6, CreatedBy at 7 and CreatedDate at 8.
                            cmd.CommandText = "SELECT TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct, Rate28Pct, Cess, CreatedBy, CreatedDate FROM GSTR2BTaxLedgerSetting";
                            using (SQLiteDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        GSTR2BTaxLedgerSetting taxLedgerSetting = new GSTR2BTaxLedgerSetting();

                                        // Same NULL-to-empty rule as the purchase rows, applied to
                                        // the seven tax-ledger columns.
                                        if (!reader.IsDBNull(0))
                                        {
                                            taxLedgerSetting.TaxType = reader.GetString(0);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.TaxType = string.Empty;
                                        }

                                        if (!reader.IsDBNull(1))
                                        {
                                            taxLedgerSetting.Rate3Pct = reader.GetString(1);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Rate3Pct = string.Empty;
                                        }

                                        if (!reader.IsDBNull(2))
                                        {
                                            taxLedgerSetting.Rate5Pct = reader.GetString(2);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Rate5Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(3))
                                        {
                                            taxLedgerSetting.Rate12Pct = reader.GetString(3);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Rate12Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(4))
                                        {
                                            taxLedgerSetting.Rate18Pct = reader.GetString(4);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Rate18Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(5))
                                        {
                                            taxLedgerSetting.Rate28Pct = reader.GetString(5);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Rate28Pct = string.Empty;
                                        }
                                        if (!reader.IsDBNull(6))
                                        {
                                            taxLedgerSetting.Cess = reader.GetString(6);
                                        }
                                        else
                                        {
                                            taxLedgerSetting.Cess = string.Empty;
                                        }

                                        taxLedgerSetting.CreatedBy = reader.GetString(7);
                                        // An unparseable date again becomes DateTime.MinValue.
                                        DateTime.TryParse(reader.GetString(8), out DateTime createdDate);
                                        taxLedgerSetting.CreatedDate = createdDate;

                                        // Tax rows go into their own list only after every
                                        // purchase row has been read.
                                        gstr2BSetting.Gstr2BTaxLedgerSettings.Add(taxLedgerSetting);
                                    }
                                }
                            }
                        }
                    }
                    // The connection is already disposed when this returns, and the object holds
                    // only the strings and dates assigned above, with no reference to the reader
                    // or the connection.
                    return gstr2BSetting;
                }
                catch (Exception ex)
                {
                    _logger.Error($"Exception while getting amazon settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                    throw;
                }
            }
            catch (Exception ex)
            {
                // The inner handler has already logged, so one failure produces two log entries
                // before it propagates.
                _logger.Error($"Exception while getting GSTR2B setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // This rethrows the exception the inner block rethrew, so the caller sees the
                // failure raised by the read itself.
                throw;
            }
        }        
    }
}
