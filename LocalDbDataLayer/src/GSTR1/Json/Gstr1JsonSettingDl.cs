/*
 * Stores and loads per-company GSTR-1 JSON ledger settings in a local SQLite file, kept in two
 * tables: one for sales ledger rows and one for tax ledger rows. The constructor works out the
 * database path from the company id, and each public method opens its own connection on that path.
 * Because every method first runs CREATE TABLE IF NOT EXISTS for the tables it touches, the
 * methods can be called in any order, even against a file that does not exist yet. Adding appends
 * rows, deleting empties both tables, and reading rebuilds one GSTR1JsonSetting from every stored
 * row. Any failure is logged and then rethrown to the caller.
 */
using BusinessEntity.GSTR1.JSON;
using LocalDbDataLayer.Interface.GSTR1.Json;
using log4net;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer.GSTR1.Json
{
    /// <summary>
    /// Each instance is bound to one company's database file through the connection string built in
    /// the constructor. There is no other per-instance state, so two instances built with the same
    /// company id read and write the same file.
    /// </summary>
    public class Gstr1JsonSettingDl : IGstr1JsonSettingDl
    {
        /// <summary>
        /// The logger is named after the declaring type, so log entries from every method of this
        /// class share one logger name.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned once in the constructor and then only read by each method that opens a
        /// connection.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// Only builds the path and ensures the folders exist. No database file is created here.
        /// SQLite creates the file on the first Open, because the connection string sets
        /// FailIfMissing=false.
        /// </summary>
        public Gstr1JsonSettingDl(Guid companyId)
        {
            // The base folder is the current user's roaming application data folder, so each
            // Windows user gets a separate set of settings.
            var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The shared parent folder is created first, and the company folder is created inside
            // it below. Both steps run only when the folder is missing, so building the object
            // again for the same company leaves existing files alone.
            if (!Directory.Exists(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            // Each company gets its own subfolder, named by the Guid's default string form (for
            // example "d3b07384-d9a0-4c9b-8f2e-000000000000"). A different companyId therefore
            // points at a separate database.
            var tallyDataFolder = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyDataFolder))
            {
                Directory.CreateDirectory(tallyDataFolder);
            }
            // Every company folder holds one file with this fixed name, and both settings tables
            // live in it.
            var localDbPath = Path.Combine(tallyDataFolder, "GSTR1JsonSettings.db");
            // Pooling=false gives each using block a new physical connection that is closed when
            // the block ends. BinaryGUID=False makes the provider store Guid values as text
            // instead of blobs. The path is wrapped in double quotes so that spaces in the user's
            // profile path do not break the connection string.
            localDbConnectionString = string.Format("Data Source=\"" + localDbPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends the given rows and does not remove existing ones. Calling it twice with the same
        /// settings stores every row twice, so a caller that wants to replace the stored settings
        /// has to call DeleteGstr1JsonSettings first. Every row written in one call gets the same
        /// userName in CreatedBy.
        /// </summary>
        public void AddGstr1JsonSetting(GSTR1JsonSetting gstr1JsonSetting, string userName)
        {
            try
            {
                // No transaction wraps the inserts, so each INSERT commits on its own. If a row
                // fails partway through, the rows already written stay in the file and the
                // exception is rethrown from the catch below.
                using (SQLiteConnection sqLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqLiteConnection.Open();
                    using (var command = sqLiteConnection.CreateCommand())
                    {

                        // Every setting column is TEXT, so rate values are stored as the strings
                        // given, with no numeric check. This table has a 0% column but no cess
                        // column. The tax table below is the other way round.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // The tax table has a Cess column in place of a 0% column. Its name is
                        // singular, unlike the sales table name, and every SQL string in this
                        // class uses exactly that name.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // A null settings object is not an error: both tables are still created,
                        // and nothing is inserted.
                        if (gstr1JsonSetting != null)
                        {
                            // Null and empty lists are both skipped, so either list can be left
                            // out on its own while the other one is still saved.
                            if (gstr1JsonSetting.Gstr1JsonSalesLedgerSettings != null && gstr1JsonSetting.Gstr1JsonSalesLedgerSettings.Any())
                            {
                                foreach (var gstr1JsonSalesLedgerSetting in gstr1JsonSetting.Gstr1JsonSalesLedgerSettings)
                                {
                                    // One command object is reused for every row. CommandText is set
                                    // again on each pass, and its parameters are cleared and added again
                                    // inside the loop.
                                    command.CommandText = "INSERT INTO GSTR1JsonSalesLedgerSettings(State, Sales0Pct, Sales3Pct, Sales5Pct, Sales12Pct, Sales18Pct,  Sales28Pct, CreatedBy, CreatedDate) VALUES(@State, @Sales0Pct, @Sales3Pct, @Sales5Pct, @Sales12Pct, @Sales18Pct, @Sales28Pct, @CreatedBy, @CreatedDate)";
                                    command.Parameters.Clear();
                                    var stateParam = command.CreateParameter();
                                    stateParam.ParameterName = "@State";
                                    // Property values are bound as they are, with no trimming or
                                    // defaulting. On reading, GetGstr1JsonSettings turns a NULL
                                    // column into an empty string.
                                    stateParam.Value = gstr1JsonSalesLedgerSetting.State;
                                    command.Parameters.Add(stateParam);

                                    var sales0PctParam = command.CreateParameter();
                                    sales0PctParam.ParameterName = "@Sales0Pct";
                                    sales0PctParam.Value = gstr1JsonSalesLedgerSetting.Sales0Pct;
                                    command.Parameters.Add(sales0PctParam);

                                    var sales3PctParam = command.CreateParameter();
                                    sales3PctParam.ParameterName = "@Sales3Pct";
                                    sales3PctParam.Value = gstr1JsonSalesLedgerSetting.Sales3Pct;
                                    command.Parameters.Add(sales3PctParam);

                                    var sales5PctParam = command.CreateParameter();
                                    sales5PctParam.ParameterName = "@Sales5Pct";
                                    sales5PctParam.Value = gstr1JsonSalesLedgerSetting.Sales5Pct;
                                    command.Parameters.Add(sales5PctParam);

                                    var sales12PctParam = command.CreateParameter();
                                    sales12PctParam.ParameterName = "@Sales12Pct";
                                    sales12PctParam.Value = gstr1JsonSalesLedgerSetting.Sales12Pct;
                                    command.Parameters.Add(sales12PctParam);

                                    var sales18PctParam = command.CreateParameter();
                                    sales18PctParam.ParameterName = "@Sales18Pct";
                                    sales18PctParam.Value = gstr1JsonSalesLedgerSetting.Sales18Pct;
                                    command.Parameters.Add(sales18PctParam);

                                    var sales28PctParam = command.CreateParameter();
                                    sales28PctParam.ParameterName = "@Sales28Pct";
                                    sales28PctParam.Value = gstr1JsonSalesLedgerSetting.Sales28Pct;
                                    command.Parameters.Add(sales28PctParam);

                                    var createdByParam = command.CreateParameter();
                                    createdByParam.ParameterName = "@CreatedBy";
                                    // The CreatedBy value comes from the method argument, not from
                                    // the settings row.
                                    createdByParam.Value = userName;
                                    command.Parameters.Add(createdByParam);

                                    var createdDateParam = command.CreateParameter();
                                    createdDateParam.ParameterName = "@CreatedDate";
                                    // The provider's DateTime binding writes local time here.
                                    // GetGstr1JsonSettings later reads this column back as text
                                    // and parses it. Each row calls DateTime.Now again, so rows
                                    // written in one call can differ slightly in CreatedDate.
                                    createdDateParam.Value = DateTime.Now;
                                    command.Parameters.Add(createdDateParam);

                                    // Runs once for each sales row, so a list of 3 entries adds 3
                                    // rows on top of whatever the table already holds.
                                    command.ExecuteNonQuery();
                                }
                            }

                            // The tax rows are written only after every sales row has been
                            // inserted. If the sales loop throws, no tax rows are written in this
                            // call.
                            if (gstr1JsonSetting.Gstr1JsonTaxLedgerSettings != null && gstr1JsonSetting.Gstr1JsonTaxLedgerSettings.Any())
                            {
                                foreach (var gstr1JsonTaxLedgerSetting in gstr1JsonSetting.Gstr1JsonTaxLedgerSettings)
                                {
                                    // The same command object is reused for the second table.
                                    // Setting CommandText and clearing the parameters again keeps
                                    // the sales parameters from being carried over into this
                                    // statement.
                                    command.CommandText = "INSERT INTO GSTR1JsonTaxLedgerSetting(TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct,  Rate28Pct, Cess, CreatedBy, CreatedDate) VALUES(@TaxType, @Rate3Pct, @Rate5Pct, @Rate12Pct, @Rate18Pct, @Rate28Pct, @Cess, @CreatedBy, @CreatedDate)";
                                    command.Parameters.Clear();
                                    var taxTypeParam = command.CreateParameter();
                                    taxTypeParam.ParameterName = "@TaxType";
                                    // The tax type is stored exactly as given. No check is made
                                    // against a fixed set of values.
                                    taxTypeParam.Value = gstr1JsonTaxLedgerSetting.TaxType;
                                    command.Parameters.Add(taxTypeParam);

                                    var rate3PctParam = command.CreateParameter();
                                    rate3PctParam.ParameterName = "@Rate3Pct";
                                    rate3PctParam.Value = gstr1JsonTaxLedgerSetting.Rate3Pct;
                                    command.Parameters.Add(rate3PctParam);

                                    var rate5PctParam = command.CreateParameter();
                                    rate5PctParam.ParameterName = "@Rate5Pct";
                                    rate5PctParam.Value = gstr1JsonTaxLedgerSetting.Rate5Pct;
                                    command.Parameters.Add(rate5PctParam);

                                    var rate12PctParam = command.CreateParameter();
                                    rate12PctParam.ParameterName = "@Rate12Pct";
                                    rate12PctParam.Value = gstr1JsonTaxLedgerSetting.Rate12Pct;
                                    command.Parameters.Add(rate12PctParam);

                                    var rate18PctParam = command.CreateParameter();
                                    rate18PctParam.ParameterName = "@Rate18Pct";
                                    rate18PctParam.Value = gstr1JsonTaxLedgerSetting.Rate18Pct;
                                    command.Parameters.Add(rate18PctParam);

                                    var rate28PctParam = command.CreateParameter();
                                    rate28PctParam.ParameterName = "@Rate28Pct";
                                    rate28PctParam.Value = gstr1JsonTaxLedgerSetting.Rate28Pct;
                                    command.Parameters.Add(rate28PctParam);

                                    var cessParam = command.CreateParameter();
                                    cessParam.ParameterName = "@Cess";
                                    // Cess is kept as free text like the rate columns and goes
                                    // into the column that takes the place of the sales table's 0%
                                    // column.
                                    cessParam.Value = gstr1JsonTaxLedgerSetting.Cess;
                                    command.Parameters.Add(cessParam);

                                    var createdByParam = command.CreateParameter();
                                    createdByParam.ParameterName = "@CreatedBy";
                                    createdByParam.Value = userName;
                                    command.Parameters.Add(createdByParam);

                                    var createdDateParam = command.CreateParameter();
                                    createdDateParam.ParameterName = "@CreatedDate";
                                    createdDateParam.Value = DateTime.Now;
                                    command.Parameters.Add(createdDateParam);
                                    // One INSERT per tax row. With an empty sales list and 2 tax
                                    // rows, this call adds exactly 2 rows to the file.
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The helper output adds the exception details to the message. The bare throw then
                // rethrows the same exception with its original stack trace.
                _logger.Error("Exception while adding gstr 1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Empties both tables but keeps the tables themselves. Each table is created first if it
        /// is missing, so the DELETE cannot fail on a fresh file.
        /// </summary>
        public void DeleteGstr1JsonSettings()
        {
            try
            {
                using (SQLiteConnection sqLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqLiteConnection.Open();
                    using (var command = sqLiteConnection.CreateCommand())
                    {
                        // This statement must match the one in AddGstr1JsonSetting. The version
                        // that runs first against a given file decides the column layout for good.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // DELETE with no WHERE removes every row. The sales table is cleared
                        // before the tax table, and there is no transaction around the two, so a
                        // failure on the second leaves the sales table already empty.
                        command.CommandText = "DELETE FROM GSTR1JsonSalesLedgerSettings";
                        command.ExecuteNonQuery();

                        command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // After this, GetGstr1JsonSettings returns a settings object with no rows
                        // in either list.
                        command.CommandText = "DELETE FROM GSTR1JsonTaxLedgerSetting";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is logged and then rethrown, so callers still have to handle it.
                _logger.Error("Exception while deleting  gstr 1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds one settings object from every row of both tables, reading sales rows first and
        /// then tax rows over the same connection. On a new or empty database it returns the object
        /// with no rows added, instead of throwing or returning null.
        /// </summary>
        public GSTR1JsonSetting GetGstr1JsonSettings()
        {
            try
            {
                try
                {
                    // Rows are added straight into the lists of this object, so its constructor
                    // has to supply non-null lists for the Add calls below to work.
                    GSTR1JsonSetting gstr1JsonSetting = new GSTR1JsonSetting();
                    // A single connection serves both reads, and each read gets its own command
                    // and reader, each disposed before the next one starts.
                    using (SQLiteConnection sqLiteConnection = new SQLiteConnection(localDbConnectionString))
                    {
                        sqLiteConnection.Open();
                        using (var command = sqLiteConnection.CreateCommand())
                        {
                            command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            command.ExecuteNonQuery();
                            // There is no ORDER BY, so rows come back in whatever order SQLite
                            // returns them. The GetString and IsDBNull indices below depend on
                            // this column order: index 0 is State and index 8 is CreatedDate.
                            command.CommandText = "SELECT State, Sales0Pct, Sales3Pct, Sales5Pct, Sales12Pct, Sales18Pct,  Sales28Pct, CreatedBy, CreatedDate FROM GSTR1JsonSalesLedgerSettings";

                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                // When the table is empty the loop never runs and the sales list
                                // keeps only what the new object started with.
                                if (dataReader.HasRows)
                                {
                                    while (dataReader.Read())
                                    {
                                        GSTR1JsonSalesLedgerSetting gstr1JsonSalesLedgerSetting = new GSTR1JsonSalesLedgerSetting();
                                        // NULL in any setting column becomes String.Empty, so
                                        // callers get empty strings instead of nulls for these
                                        // properties.
                                        if (!dataReader.IsDBNull(0))
                                        {
                                            gstr1JsonSalesLedgerSetting.State = dataReader.GetString(0);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.State = String.Empty;

                                        if (!dataReader.IsDBNull(1))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales0Pct = dataReader.GetString(1);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales0Pct = String.Empty;

                                        if (!dataReader.IsDBNull(2))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales3Pct = dataReader.GetString(2);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales3Pct = String.Empty;

                                        if (!dataReader.IsDBNull(3))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales5Pct = dataReader.GetString(3);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales5Pct = String.Empty;

                                        if (!dataReader.IsDBNull(4))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales12Pct = dataReader.GetString(4);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales12Pct = String.Empty;

                                        if (!dataReader.IsDBNull(5))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales18Pct = dataReader.GetString(5);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales18Pct = String.Empty;

                                        if (!dataReader.IsDBNull(6))
                                        {
                                            gstr1JsonSalesLedgerSetting.Sales28Pct = dataReader.GetString(6);
                                        }
                                        else
                                            gstr1JsonSalesLedgerSetting.Sales28Pct = String.Empty;

                                        // CreatedBy has no NULL check here, unlike the setting
                                        // columns above.
                                        gstr1JsonSalesLedgerSetting.CreatedBy = dataReader.GetString(7);

                                        DateTime createdDate;
                                        // If the stored text does not parse as a date, TryParse
                                        // sets createdDate to DateTime.MinValue (0001-01-01
                                        // 00:00:00), and that value is what the setting gets. No
                                        // exception is raised.
                                        DateTime.TryParse(dataReader.GetString(8), out createdDate);
                                        gstr1JsonSalesLedgerSetting.CreatedDate = createdDate;
                                        // Rows are added in the order the reader returns them.
                                        gstr1JsonSetting.Gstr1JsonSalesLedgerSettings.Add(gstr1JsonSalesLedgerSetting);
                                    }
                                }
                            }
                        }

                        using (var command = sqLiteConnection.CreateCommand())
                        {
                            command.CommandText = "CREATE TABLE IF NOT EXISTS GSTR1JsonTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            command.ExecuteNonQuery();
                            // The tax table's column order differs from the sales table's: index 6
                            // here is Cess, while index 6 in the sales read is Sales28Pct.
                            command.CommandText = "SELECT TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct, Rate28Pct, Cess, CreatedBy, CreatedDate FROM GSTR1JsonTaxLedgerSetting";

                            using (SQLiteDataReader dataReader = command.ExecuteReader())
                            {
                                if (dataReader.HasRows)
                                {
                                    while (dataReader.Read())
                                    {
                                        GSTR1JsonTaxLedgerSetting gstr1JsonTaxLedgerSetting = new GSTR1JsonTaxLedgerSetting();
                                        // As with the sales rows, every setting column maps NULL
                                        // to String.Empty.
                                        if (!dataReader.IsDBNull(0))
                                        {
                                            gstr1JsonTaxLedgerSetting.TaxType = dataReader.GetString(0);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.TaxType = String.Empty;

                                        if (!dataReader.IsDBNull(1))
                                        {
                                            gstr1JsonTaxLedgerSetting.Rate3Pct = dataReader.GetString(1);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Rate3Pct = String.Empty;

                                        if (!dataReader.IsDBNull(2))
                                        {
                                            gstr1JsonTaxLedgerSetting.Rate5Pct = dataReader.GetString(2);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Rate5Pct = String.Empty;

                                        if (!dataReader.IsDBNull(3))
                                        {
                                            gstr1JsonTaxLedgerSetting.Rate12Pct = dataReader.GetString(3);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Rate12Pct = String.Empty;

                                        if (!dataReader.IsDBNull(4))
                                        {
                                            gstr1JsonTaxLedgerSetting.Rate18Pct = dataReader.GetString(4);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Rate18Pct = String.Empty;

                                        if (!dataReader.IsDBNull(5))
                                        {
                                            gstr1JsonTaxLedgerSetting.Rate28Pct = dataReader.GetString(5);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Rate28Pct = String.Empty;

                                        // Cess follows the same NULL-to-empty rule as the rate
                                        // columns.
                                        if (!dataReader.IsDBNull(6))
                                        {
                                            gstr1JsonTaxLedgerSetting.Cess = dataReader.GetString(6);
                                        }
                                        else
                                            gstr1JsonTaxLedgerSetting.Cess = String.Empty;


                                        // Index 7 is CreatedBy, read without a NULL check, the
                                        // same way as in the sales read.
                                        gstr1JsonTaxLedgerSetting.CreatedBy = dataReader.GetString(7);
                                        DateTime createdDate;
                                        // An unparseable date gives DateTime.MinValue here as
                                        // well.
                                        DateTime.TryParse(dataReader.GetString(8), out createdDate);
                                        gstr1JsonTaxLedgerSetting.CreatedDate = createdDate;


                                        // Tax rows go into a separate list from sales rows, so the
                                        // two kinds of setting stay apart in the returned object.
                                        gstr1JsonSetting.Gstr1JsonTaxLedgerSettings.Add(gstr1JsonTaxLedgerSetting);
                                    }
                                }
                            }
                        }
                    }

                    // Reached only after both tables have been read in full and the connection has
                    // been disposed.
                    return gstr1JsonSetting;
                }
                catch (Exception ex)
                {
                    // The inner handler logs the exception and rethrows it.
                    _logger.Error("Exception while getting amazon settings b1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                    throw;
                }
            }
            catch (Exception exception)
            {
                // The outer handler receives the exception rethrown by the inner one, logs it
                // under its own message, and rethrows it again to the caller.
                _logger.Error("Exception while getting GSTR1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }

}
