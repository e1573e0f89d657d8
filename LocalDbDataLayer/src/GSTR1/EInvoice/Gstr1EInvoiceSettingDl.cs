/*
 * Saves and loads one company's e-invoice ledger settings in a SQLite file named
 * GSTR1EInvoiceSettings.db inside that company's folder under the roaming application data folder.
 * Two tables share the file: one holds a row per State with a text column for each sales rate from
 * 0 to 28, and the other holds a row per TaxType with a text column for each rate from 3 to 28
 * plus Cess. Add writes both lists from one GSTR1EInvoiceSetting, Delete empties both tables, and
 * Get reads both back into a new GSTR1EInvoiceSetting. Each method creates the tables it touches
 * when they are missing, so the methods work in any order on a fresh file. Each method also logs
 * and then rethrows any exception.
 */
using BusinessEntity.GSTR1;
using System;
using System.Reflection;
using System.IO;
using System.Data;
using System.Linq;
using System.Text;
using System.Security;
using LocalDbDataLayer.Interface.GSTR1.EInvoice;
using System.Data.SQLite;
using Utility;

namespace LocalDbDataLayer.GSTR1.EInvoice
{
    /// <summary>
    /// Each method opens its own connection and disposes it before returning. Apart from the
    /// logger, only the connection string is kept between calls, so separate instances for the same
    /// company work on the same file.
    /// </summary>
    public class Gstr1EInvoiceSettingDl : IGstr1EInvoiceSettingDl
    {
        /// <summary>
        /// Named after the declaring type found through reflection, so log entries from this class
        /// carry its name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled once in the constructor. All three methods build their connections from it.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Only the folders are made here. The .db file itself is created by SQLite on the first
        /// Open in whichever method runs first.
        /// </summary>
        public Gstr1EInvoiceSettingDl(Guid companyId)
        {
            // Get the application data directory of the user profile.
            string localApp = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Create PririRa folder for in local data folder
            if (!Directory.Exists(Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally"));
            }
            // Gives each company its own folder, for example
            // %AppData%\PririRaApp\LocalDb\Tally\<companyId>\GSTR1EInvoiceSettings.db. There is no
            // flag here, so a company has one settings file.
            string localAppFolder = Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // Create folder if does not exists
            if (!Directory.Exists(localAppFolder))
            {
                Directory.CreateDirectory(localAppFolder);
            }
            string localDbFilePath = Path.Combine(localAppFolder, "GSTR1EInvoiceSettings.db");
            // With Pooling off, every Open connects to the file again. FailIfMissing=false is what
            // lets that first Open create the file instead of failing.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbFilePath + @"""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rather than replaces. Sales rows are inserted first and tax rows second, and
        /// each row is stamped with userName and the local time. A null setting, or null or empty
        /// lists, still leaves both tables created but inserts nothing.
        /// </summary>
        public void AddGstr1EInvoiceSetting(GSTR1EInvoiceSetting gstr1EInvoiceSetting, string userName)
        {
            try
            {
                using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                {
                    cnConnection.Open();
                    using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                    {
                        // Both tables are created before the null check, so even a call with
                        // nothing to save leaves a file with the full schema for Get and Delete.
                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        if (gstr1EInvoiceSetting != null)
                        {
                            // Any() is reached only when the null test passes, so a null list is
                            // skipped instead of throwing.
                            if (gstr1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings != null && gstr1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings.Any())
                            {
                                foreach (var salesLedgerSetting in gstr1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings)
                                {
                                    // The insert text is reassigned for each row because the same
                                    // command object serves every row of both tables.
                                    sqLiteCommand.CommandText = @"INSERT INTO GSTR1EInvoiceSalesLedgerSettings(State, Sales0Pct, Sales3Pct, Sales5Pct, Sales12Pct, Sales18Pct,  Sales28Pct, CreatedBy, CreatedDate) VALUES(@State, @Sales0Pct, @Sales3Pct, @Sales5Pct, @Sales12Pct, @Sales18Pct, @Sales28Pct, @CreatedBy, @CreatedDate)";
                                    // Drops the previous row's nine parameters so that each
                                    // execution binds only this row's State, six sales values,
                                    // user and date.
                                    sqLiteCommand.Parameters.Clear();

                                    var parameterState = sqLiteCommand.CreateParameter();
                                    parameterState.ParameterName = "@State";
                                    // The rate columns are TEXT, so each property's string is
                                    // stored as given. A null property is stored as NULL, which
                                    // Get later turns into an empty string.
                                    parameterState.Value = salesLedgerSetting.State;
                                    sqLiteCommand.Parameters.Add(parameterState);

                                    var parameterSales0Pct = sqLiteCommand.CreateParameter();
                                    parameterSales0Pct.ParameterName = "@Sales0Pct";
                                    parameterSales0Pct.Value = salesLedgerSetting.Sales0Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales0Pct);

                                    var parameterSales3Pct = sqLiteCommand.CreateParameter();
                                    parameterSales3Pct.ParameterName = "@Sales3Pct";
                                    parameterSales3Pct.Value = salesLedgerSetting.Sales3Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales3Pct);

                                    var parameterSales5Pct = sqLiteCommand.CreateParameter();
                                    parameterSales5Pct.ParameterName = "@Sales5Pct";
                                    parameterSales5Pct.Value = salesLedgerSetting.Sales5Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales5Pct);

                                    var parameterSales12Pct = sqLiteCommand.CreateParameter();
                                    parameterSales12Pct.ParameterName = "@Sales12Pct";
                                    parameterSales12Pct.Value = salesLedgerSetting.Sales12Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales12Pct);

                                    var parameterSales18Pct = sqLiteCommand.CreateParameter();
                                    parameterSales18Pct.ParameterName = "@Sales18Pct";
                                    parameterSales18Pct.Value = salesLedgerSetting.Sales18Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales18Pct);

                                    var parameterSales28Pct = sqLiteCommand.CreateParameter();
                                    parameterSales28Pct.ParameterName = "@Sales28Pct";
                                    parameterSales28Pct.Value = salesLedgerSetting.Sales28Pct;
                                    sqLiteCommand.Parameters.Add(parameterSales28Pct);

                                    var parameterCreatedBy = sqLiteCommand.CreateParameter();
                                    parameterCreatedBy.ParameterName = "@CreatedBy";
                                    parameterCreatedBy.Value = userName;
                                    sqLiteCommand.Parameters.Add(parameterCreatedBy);

                                    var parameterCreatedDate = sqLiteCommand.CreateParameter();
                                    parameterCreatedDate.ParameterName = "@CreatedDate";
                                    // Taken per row, so a long list can end up with differing
                                    // times.
                                    parameterCreatedDate.Value = DateTime.Now;
                                    sqLiteCommand.Parameters.Add(parameterCreatedDate);

                                    // Each insert commits by itself. If one fails in this loop,
                                    // the sales rows before it stay stored and no tax row is
                                    // written.
                                    sqLiteCommand.ExecuteNonQuery();
                                }
                            }

                            // Checked independently of the sales list, so a null or empty tax list
                            // does not stop the sales rows above from being saved.
                            if (gstr1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings != null && gstr1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings.Any())
                            {
                                foreach (var salesLedgerSetting in gstr1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings)
                                {
                                    // Same pattern as the sales insert but against the tax table.
                                    // Its nine columns take TaxType, five rate strings, Cess, the
                                    // user and the date.
                                    sqLiteCommand.CommandText = @"INSERT INTO GSTR1EInvoiceTaxLedgerSetting(TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct,  Rate28Pct, Cess, CreatedBy, CreatedDate) VALUES(@TaxType, @Rate3Pct, @Rate5Pct, @Rate12Pct, @Rate18Pct, @Rate28Pct, @Cess, @CreatedBy, @CreatedDate)";
                                    // Clearing is still needed because the last sales row's
                                    // parameters are on the command when this loop starts.
                                    sqLiteCommand.Parameters.Clear();

                                    var parameterTaxType = sqLiteCommand.CreateParameter();
                                    parameterTaxType.ParameterName = "@TaxType";
                                    parameterTaxType.Value = salesLedgerSetting.TaxType;
                                    sqLiteCommand.Parameters.Add(parameterTaxType);

                                    var parameterRate3Pct = sqLiteCommand.CreateParameter();
                                    parameterRate3Pct.ParameterName = "@Rate3Pct";
                                    parameterRate3Pct.Value = salesLedgerSetting.Rate3Pct;
                                    sqLiteCommand.Parameters.Add(parameterRate3Pct);

                                    var parameterRate5Pct = sqLiteCommand.CreateParameter();
                                    parameterRate5Pct.ParameterName = "@Rate5Pct";
                                    parameterRate5Pct.Value = salesLedgerSetting.Rate5Pct;
                                    sqLiteCommand.Parameters.Add(parameterRate5Pct);

                                    var parameterRate12Pct = sqLiteCommand.CreateParameter();
                                    parameterRate12Pct.ParameterName = "@Rate12Pct";
                                    parameterRate12Pct.Value = salesLedgerSetting.Rate12Pct;
                                    sqLiteCommand.Parameters.Add(parameterRate12Pct);

                                    var parameterRate18Pct = sqLiteCommand.CreateParameter();
                                    parameterRate18Pct.ParameterName = "@Rate18Pct";
                                    parameterRate18Pct.Value = salesLedgerSetting.Rate18Pct;
                                    sqLiteCommand.Parameters.Add(parameterRate18Pct);

                                    var parameterRate28Pct = sqLiteCommand.CreateParameter();
                                    parameterRate28Pct.ParameterName = "@Rate28Pct";
                                    parameterRate28Pct.Value = salesLedgerSetting.Rate28Pct;
                                    sqLiteCommand.Parameters.Add(parameterRate28Pct);

                                    var parameterCess = sqLiteCommand.CreateParameter();
                                    parameterCess.ParameterName = "@Cess";
                                    // Cess is a TEXT column like the rates and is bound the same
                                    // way.
                                    parameterCess.Value = salesLedgerSetting.Cess;
                                    sqLiteCommand.Parameters.Add(parameterCess);

                                    var parameterCreatedBy = sqLiteCommand.CreateParameter();
                                    parameterCreatedBy.ParameterName = "@CreatedBy";
                                    parameterCreatedBy.Value = userName;
                                    sqLiteCommand.Parameters.Add(parameterCreatedBy);

                                    var parameterCreatedDate = sqLiteCommand.CreateParameter();
                                    parameterCreatedDate.ParameterName = "@CreatedDate";
                                    parameterCreatedDate.Value = DateTime.Now;
                                    sqLiteCommand.Parameters.Add(parameterCreatedDate);

                                    // An exception here leaves all sales rows, and the tax rows
                                    // inserted before this one, in the file.
                                    sqLiteCommand.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The detail is logged, then the same exception reaches the caller with its stack
                // trace through a bare throw.
                _logger.Error("Exception while adding gstr 1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears both tables, sales first. Each table is created just before its DELETE so that
        /// neither statement fails on a file where that table does not exist yet. Because Add only
        /// appends, calling this first is how a saved setting is replaced.
        /// </summary>
        public void DeleteGstr1EInvoiceSettings()
        {
            try
            {
                using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                {
                    cnConnection.Open();
                    using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                    {
                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        // A DELETE without WHERE removes every row, while the table and its
                        // columns remain for the next Add.
                        sqLiteCommand.CommandText = @"DELETE FROM GSTR1EInvoiceSalesLedgerSettings";
                        sqLiteCommand.ExecuteNonQuery();

                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        sqLiteCommand.CommandText = @"DELETE FROM GSTR1EInvoiceTaxLedgerSetting";
                        sqLiteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting  gstr 1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds one GSTR1EInvoiceSetting from both tables. When the tables are empty, the
        /// returned object still exists and simply has no rows added to either list.
        /// </summary>
        public GSTR1EInvoiceSetting GetGstr1EInvoiceSettings()
        {
            try
            {
                // The inner handler logs and rethrows, and the outer handler then logs the same
                // exception again before passing it on. A failure therefore produces two log
                // entries.
                try
                {
                    GSTR1EInvoiceSetting gstr1EInvoiceSetting = new GSTR1EInvoiceSetting();
                    using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                    {
                        cnConnection.Open();

                        // This command and its reader are disposed before the tax command is made,
                        // so the connection runs only one reader at a time.
                        using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                        {
                            sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceSalesLedgerSettings(State TEXT, Sales0Pct TEXT, Sales3Pct TEXT, Sales5Pct TEXT, Sales12Pct TEXT, Sales18Pct TEXT, Sales28Pct TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            sqLiteCommand.ExecuteNonQuery();

                            // The column order sets the ordinals read below: 0 is State, 1 to 6
                            // are Sales0Pct to Sales28Pct, 7 is CreatedBy and 8 is CreatedDate.
                            // There is no ORDER BY, so the query does not fix the order of the
                            // states.
                            sqLiteCommand.CommandText = @"SELECT State, Sales0Pct, Sales3Pct, Sales5Pct, Sales12Pct, Sales18Pct,  Sales28Pct, CreatedBy, CreatedDate FROM GSTR1EInvoiceSalesLedgerSettings";

                            using (SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader())
                            {
                                // An empty table skips the loop, leaving the sales list untouched.
                                if (sqLiteDataReader.HasRows)
                                {
                                    while (sqLiteDataReader.Read())
                                    {
                                        var gstr1EInvoiceSalesLedgerSetting = new GSTR1EInvoiceSalesLedgerSetting();

                                        // Each NULL text column becomes an empty string, so a null
                                        // saved through Add reads back as empty, and loaded rows
                                        // never hold null in these fields.
                                        if (!sqLiteDataReader.IsDBNull(0))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.State = sqLiteDataReader.GetString(0);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.State = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(1))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales0Pct = sqLiteDataReader.GetString(1);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales0Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(2))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales3Pct = sqLiteDataReader.GetString(2);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales3Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(3))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales5Pct = sqLiteDataReader.GetString(3);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales5Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(4))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales12Pct = sqLiteDataReader.GetString(4);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales12Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(5))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales18Pct = sqLiteDataReader.GetString(5);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales18Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(6))
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales28Pct = sqLiteDataReader.GetString(6);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceSalesLedgerSetting.Sales28Pct = string.Empty;
                                        }

                                        // A NULL CreatedBy is turned into an empty string, like
                                        // the fields above.
                                        gstr1EInvoiceSalesLedgerSetting.CreatedBy = sqLiteDataReader.IsDBNull(7) ? string.Empty : sqLiteDataReader.GetString(7);
                                        // The parse result is not checked, so a row whose date
                                        // text fails to parse still loads with its other fields
                                        // intact.
                                        DateTime.TryParse(sqLiteDataReader.GetString(8), out DateTime createdDate);
                                        gstr1EInvoiceSalesLedgerSetting.CreatedDate = createdDate;

                                        // Rows are added to the sales list in the order the reader
                                        // returns them.
                                        gstr1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings.Add(gstr1EInvoiceSalesLedgerSetting);
                                    }
                                }
                            }
                        }

                        // A second command on the still-open connection handles the tax table
                        // after the sales reader has been closed.
                        using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                        {
                            // Created here as well, so reading works on a file where only the
                            // sales table was ever made.
                            sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS GSTR1EInvoiceTaxLedgerSetting(TaxType TEXT, Rate3Pct TEXT, Rate5Pct TEXT, Rate12Pct TEXT, Rate18Pct TEXT, Rate28Pct TEXT, Cess TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                            sqLiteCommand.ExecuteNonQuery();

                            // Ordinals below follow this list: 0 is TaxType, 1 to 5 are Rate3Pct
                            // to Rate28Pct, 6 is Cess, 7 is CreatedBy and 8 is CreatedDate.
                            sqLiteCommand.CommandText = @"SELECT TaxType, Rate3Pct, Rate5Pct, Rate12Pct, Rate18Pct, Rate28Pct, Cess, CreatedBy, CreatedDate FROM GSTR1EInvoiceTaxLedgerSetting";

                            using (SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader())
                            {
                                if (sqLiteDataReader.HasRows)
                                {
                                    while (sqLiteDataReader.Read())
                                    {
                                        var gstr1EInvoiceTaxLedgerSetting = new GSTR1EInvoiceTaxLedgerSetting();

                                        // The tax columns follow the same NULL-to-empty-string
                                        // rule as the sales columns.
                                        if (!sqLiteDataReader.IsDBNull(0))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.TaxType = sqLiteDataReader.GetString(0);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.TaxType = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(1))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate3Pct = sqLiteDataReader.GetString(1);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate3Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(2))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate5Pct = sqLiteDataReader.GetString(2);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate5Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(3))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate12Pct = sqLiteDataReader.GetString(3);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate12Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(4))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate18Pct = sqLiteDataReader.GetString(4);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate18Pct = string.Empty;
                                        }
                                        if (!sqLiteDataReader.IsDBNull(5))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate28Pct = sqLiteDataReader.GetString(5);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Rate28Pct = string.Empty;
                                        }
                                        // Cess at ordinal 6 comes after the five rates, matching
                                        // its place in the SELECT.
                                        if (!sqLiteDataReader.IsDBNull(6))
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Cess = sqLiteDataReader.GetString(6);
                                        }
                                        else
                                        {
                                            gstr1EInvoiceTaxLedgerSetting.Cess = string.Empty;
                                        }

                                        // A NULL CreatedBy becomes an empty string here too. If the
                                        // date cannot be parsed, it becomes DateTime.MinValue.
                                        gstr1EInvoiceTaxLedgerSetting.CreatedBy = sqLiteDataReader.IsDBNull(7) ? string.Empty : sqLiteDataReader.GetString(7);
                                        DateTime.TryParse(sqLiteDataReader.GetString(8), out DateTime createdDate);
                                        gstr1EInvoiceTaxLedgerSetting.CreatedDate = createdDate;

                                        // Tax rows go into the tax list of the same object that
                                        // already holds the sales rows.
                                        gstr1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings.Add(gstr1EInvoiceTaxLedgerSetting);
                                    }
                                }
                            }
                        }
                    }

                    // Reached only after both readers finish, so a failure in either query returns
                    // no partial setting and goes to the handlers below.
                    return gstr1EInvoiceSetting;
                }
                catch (Exception ex)
                {
                    // Logs the detail, then rethrows with a bare throw so that the outer handler
                    // receives the same exception object.
                    _logger.Error("Exception while getting amazon settings b1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Logs that exception a second time, under a different message, before it reaches
                // the caller unchanged.
                _logger.Error("Exception while getting GSTR1 setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
