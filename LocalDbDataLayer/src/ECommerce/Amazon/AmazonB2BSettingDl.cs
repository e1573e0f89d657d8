/*
 * Stores a company's Amazon B2B import settings in a SQLite file and reads them back as entity
 * lists. The constructor works out the file path and connection string once, and every public
 * method reuses them. The data lives in two tables: general settings rows from AmazonSettings, and
 * rows from AmazonGstLedgerSettings that pair a tax rate with SGST, CGST and IGST ledger names.
 * Inserts only append, so a caller that wants to replace the stored settings calls
 * DeleteAmazonB2BSettings and then AddAmazonB2BSettings. Every method except the constructor logs
 * a failure and rethrows it to the caller.
 */
using BusinessEntity.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using System.Reflection;
using System.Data.SQLite;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    /// <summary>
    /// Keeps the B2B import settings for one company in its own SQLite file. Each call opens and
    /// closes its own connection, and each method first creates the table it touches, so callers
    /// never need a setup step.
    /// </summary>
    public class AmazonB2BSettingDl : IAmazonB2BSettingDl
    {
        /// <summary>
        /// The logger is named after this class through reflection, so every error below is logged
        /// under AmazonB2BSettingDl, and the log4net configuration decides where those entries end
        /// up.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Empty only until the constructor finishes. After that every method of the instance uses
        /// this same value, so all reads and writes of one instance hit one file.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// The company id becomes the folder name, so each company gets its own database file. The
        /// same id always reaches the same file.
        /// </summary>
        public AmazonB2BSettingDl(Guid companyId)
        {
            // ApplicationData is the current user's roaming application data folder. Two Windows
            // users on one machine therefore get separate databases even for the same company id.
            string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The shared parent folder is created first. CreateDirectory also builds missing
            // parents, so this step only makes that intent explicit.
            if (!Directory.Exists(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally"));
            }

            // Guid.ToString() gives the 36-character lowercase hyphenated form with no braces,
            // which is a valid folder name. The final path is ApplicationData, then PririRaApp,
            // LocalDb, Tally, the company id, and the database file name added below.
            string localDbFolderPath = Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbFolderPath))
            {
                // The constructor has no try block, so a folder that can't be created, for example
                // for lack of permission, throws straight to the caller without being logged.
                Directory.CreateDirectory(localDbFolderPath);
            }

            // Both tables share this one file. Deleting the file clears the main settings and the
            // GST ledger rows together, and empty tables come back on the next call.
            string localDbFilePath = Path.Combine(localDbFolderPath, "AmazonSettingB2B.db");
            // With FailIfMissing=false the first Open creates the file. Pooling=false means
            // nothing keeps the file open after each using block ends. With BinaryGUID=False, Guid
            // values are stored as text.
            localDbConnectionString = string.Format("Data Source=\"{0}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbFilePath);
        }

        /// <summary>
        /// Runs before every read, write and delete. IF NOT EXISTS makes repeat calls harmless and
        /// lets a fresh or emptied file work without migration.
        /// </summary>
        void CreateAmazonB2BSettingsTable()
        {
            // Failures are logged with full detail and rethrown with a bare throw, which keeps the
            // original stack trace. The methods below follow the same pattern, so callers receive
            // the SQLite or IO exception itself and not a wrapped one.
            try
            {
                // Each table check opens and closes its own connection. A save or a read therefore
                // opens the file at least twice, and a delete opens it three times.
                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // Any change to these columns also needs the INSERT and the ordinal reads
                        // in GetAmazonB2BSettings changed. An existing table keeps its old shape,
                        // because IF NOT EXISTS never alters it.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, GiftWrapExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Once the table exists this statement changes nothing, so running it
                        // before each read or write costs only the open and the round trip.
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating amazon b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This is the per-tax-rate table of SGST, CGST and IGST ledger names. It is created on
        /// demand, like the main table.
        /// </summary>
        void CreateAmazonB2BGstLedgerSettingsTable()
        {
            try
            {
                // This uses a separate connection from the main table check, so the two tables are
                // ensured independently and one can exist without the other.
                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // There is no primary key or unique constraint, so the same TaxRate can
                        // appear in several rows and the reader returns all of them. Keeping one
                        // row per rate depends on callers deleting before they add.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while creating amazon b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Appends one row per setting and replaces nothing. Callers must clear the table first, or
        /// repeated saves will duplicate rows. A null list inserts nothing, but the table is still
        /// created.
        /// </summary>
        void AddAmazonB2BSettings(List<AmazonSettings> amazonSettings, string userName)
        {
            try
            {
                // This runs and closes its connection before the insert connection opens, so the
                // INSERT below always finds the table, even on a brand-new file.
                CreateAmazonB2BSettingsTable();

                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // An empty list also runs no INSERT. In both cases the method returns
                        // without error and writes nothing.
                        if (amazonSettings != null)
                        {
                            foreach (var amazonSetting in amazonSettings)
                            {
                                // One command is reused for every row, and its parameter
                                // collection is cleared before each pass adds the same names
                                // again.
                                sqlCommand.CommandText = "INSERT INTO AmazonB2BSettings(IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @GiftWrapExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Without this Clear, the second pass would add another set of
                                // parameters with the same names next to the first one.
                                sqlCommand.Parameters.Clear();
                                SQLiteParameter parameterIsCommonCustomer = sqlCommand.CreateParameter();
                                parameterIsCommonCustomer.ParameterName = "@IsCommonCustomer";
                                // Each parameter takes its value straight from the entity with no
                                // conversion, and the provider infers the type to bind from the
                                // .NET type of the value.
                                parameterIsCommonCustomer.Value = amazonSetting.IsCommonCustomer;
                                sqlCommand.Parameters.Add(parameterIsCommonCustomer);

                                SQLiteParameter parameterIsAccountingWithInventory = sqlCommand.CreateParameter();
                                parameterIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                parameterIsAccountingWithInventory.Value = amazonSetting.IsAccountingWithInventory;
                                sqlCommand.Parameters.Add(parameterIsAccountingWithInventory);

                                SQLiteParameter parameterIsCommonSalesLedger = sqlCommand.CreateParameter();
                                parameterIsCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
                                parameterIsCommonSalesLedger.Value = amazonSetting.IsCommonSalesLedger;
                                sqlCommand.Parameters.Add(parameterIsCommonSalesLedger);

                                // The flag is stored next to the per-row SGST, CGST and IGST
                                // names. Nothing in this class links it to the separate GST ledger
                                // table.
                                SQLiteParameter parameterIsCommonGstLedger = sqlCommand.CreateParameter();
                                parameterIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                parameterIsCommonGstLedger.Value = amazonSetting.IsCommonGstLedger;
                                sqlCommand.Parameters.Add(parameterIsCommonGstLedger);

                                SQLiteParameter parameterShippingExpenseLedgerName = sqlCommand.CreateParameter();
                                parameterShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                parameterShippingExpenseLedgerName.Value = amazonSetting.ShippingExpenseLedgerName;
                                sqlCommand.Parameters.Add(parameterShippingExpenseLedgerName);

                                SQLiteParameter parameterGiftWrapExpenseLedgerName = sqlCommand.CreateParameter();
                                parameterGiftWrapExpenseLedgerName.ParameterName = "@GiftWrapExpenseLedgerName";
                                parameterGiftWrapExpenseLedgerName.Value = amazonSetting.GiftWrapExpenseLedgerName;
                                sqlCommand.Parameters.Add(parameterGiftWrapExpenseLedgerName);

                                SQLiteParameter parameterStateName = sqlCommand.CreateParameter();
                                parameterStateName.ParameterName = "@State";
                                // The entity property StateName is bound to the column named
                                // State. GetAmazonB2BSettings reads column 6 back into StateName.
                                parameterStateName.Value = amazonSetting.StateName;
                                sqlCommand.Parameters.Add(parameterStateName);

                                SQLiteParameter parameterTaxRate = sqlCommand.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                // TaxRate is stored as text, so the exact string saved here is
                                // what the reader returns, with no numeric rounding or formatting.
                                parameterTaxRate.Value = amazonSetting.TaxRate;
                                sqlCommand.Parameters.Add(parameterTaxRate);

                                SQLiteParameter parameterVoucherType = sqlCommand.CreateParameter();
                                parameterVoucherType.ParameterName = "@VoucherType";
                                parameterVoucherType.Value = amazonSetting.VoucherType;
                                sqlCommand.Parameters.Add(parameterVoucherType);

                                // Ledger and customer names are bound as given, with no trimming
                                // or validation, so empty strings are stored as they are.
                                SQLiteParameter parameterCustomerName = sqlCommand.CreateParameter();
                                parameterCustomerName.ParameterName = "@CustomerName";
                                parameterCustomerName.Value = amazonSetting.CustomerName;
                                sqlCommand.Parameters.Add(parameterCustomerName);

                                SQLiteParameter parameterSalesLedger = sqlCommand.CreateParameter();
                                parameterSalesLedger.ParameterName = "@SalesLedger";
                                parameterSalesLedger.Value = amazonSetting.SalesLedger;
                                sqlCommand.Parameters.Add(parameterSalesLedger);

                                // These three ledger names belong to this settings row and are
                                // separate from the per-rate rows that
                                // AddAmazonB2BGstLedgerSettings writes.
                                SQLiteParameter parameterSgst = sqlCommand.CreateParameter();
                                parameterSgst.ParameterName = "@SGST";
                                parameterSgst.Value = amazonSetting.SGST;
                                sqlCommand.Parameters.Add(parameterSgst);

                                SQLiteParameter parameterCgst = sqlCommand.CreateParameter();
                                parameterCgst.ParameterName = "@CGST";
                                parameterCgst.Value = amazonSetting.CGST;
                                sqlCommand.Parameters.Add(parameterCgst);

                                SQLiteParameter parameterIgst = sqlCommand.CreateParameter();
                                parameterIgst.ParameterName = "@IGST";
                                parameterIgst.Value = amazonSetting.IGST;
                                sqlCommand.Parameters.Add(parameterIgst);

                                SQLiteParameter parameterCreatedBy = sqlCommand.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                // Every row in one save gets the same user and its own local-time
                                // stamp.
                                parameterCreatedBy.Value = userName;
                                sqlCommand.Parameters.Add(parameterCreatedBy);

                                SQLiteParameter parameterCreatedDate = sqlCommand.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // The clock is read once per row, so two rows from one save can
                                // carry slightly different stamps. The readers get the value back
                                // by parsing the stored text.
                                parameterCreatedDate.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(parameterCreatedDate);

                                // Each row commits on its own, with no wrapping transaction. A
                                // failure partway through leaves the earlier rows saved.
                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding amazon b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as the main insert, with the same append-only behaviour and null
        /// handling.
        /// </summary>
        void AddAmazonB2BGstLedgerSettings(List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // Only the GST ledger table is ensured here. When the public AddAmazonB2BSettings
                // runs, its first step has already ensured the main table.
                CreateAmazonB2BGstLedgerSettingsTable();

                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        if (AmazonGstLedgerSettings != null)
                        {
                            // Each list item becomes one row holding the tax rate, its three
                            // ledger names, the shared user name and a fresh timestamp. Nothing
                            // checks whether that TaxRate is already in the table.
                            foreach (var amazonSetting in AmazonGstLedgerSettings)
                            {
                                sqlCommand.CommandText = "INSERT INTO AmazonB2BGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The Clear is needed for the same reason as in the main insert:
                                // it drops the previous row's parameters before the same names are
                                // added again.
                                sqlCommand.Parameters.Clear();

                                // Six parameters are bound per row, matching the six columns in
                                // the INSERT above, and the order of the Add calls does not matter
                                // because binding is by name.
                                SQLiteParameter parameterTaxRate = sqlCommand.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                parameterTaxRate.Value = amazonSetting.TaxRate;
                                sqlCommand.Parameters.Add(parameterTaxRate);

                                SQLiteParameter parameterSgst = sqlCommand.CreateParameter();
                                parameterSgst.ParameterName = "@SGST";
                                parameterSgst.Value = amazonSetting.SGST;
                                sqlCommand.Parameters.Add(parameterSgst);

                                SQLiteParameter parameterCgst = sqlCommand.CreateParameter();
                                parameterCgst.ParameterName = "@CGST";
                                parameterCgst.Value = amazonSetting.CGST;
                                sqlCommand.Parameters.Add(parameterCgst);

                                SQLiteParameter parameterIgst = sqlCommand.CreateParameter();
                                parameterIgst.ParameterName = "@IGST";
                                parameterIgst.Value = amazonSetting.IGST;
                                sqlCommand.Parameters.Add(parameterIgst);

                                SQLiteParameter parameterCreatedBy = sqlCommand.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                sqlCommand.Parameters.Add(parameterCreatedBy);

                                SQLiteParameter parameterCreatedDate = sqlCommand.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                parameterCreatedDate.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(parameterCreatedDate);

                                // Each row commits by itself, so a failure on a later item leaves
                                // the earlier GST rows saved.
                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding amazon b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Writes the main settings first, then the GST ledger rows, in separate connections. If
        /// the second step fails, the first is already saved.
        /// </summary>
        public void AddAmazonB2BSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName)
        {
            try
            {
                // If this first call throws, the second never runs and no GST rows are written.
                // Either list may be null on its own, and a null list just writes nothing to its
                // table.
                AddAmazonB2BSettings(amazonSettings, userName);
                AddAmazonB2BGstLedgerSettings(AmazonGstLedgerSettings, userName);
            }
            catch (Exception exception)
            {
                // A failure reaches the log twice, once from the private method that threw and
                // once here, before it is rethrown to the caller.
                _logger.Error("Exception while adding amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the table has no rows.
        /// </summary>
        public List<AmazonSettings> GetAmazonB2BSettings()
        {
            try
            {
                // The list is created before the table check, so a freshly made table yields this
                // same empty list.
                List<AmazonSettings> AmazonSettings = new List<AmazonSettings>();
                CreateAmazonB2BSettingsTable();

                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // The SELECT has no ORDER BY, so SQLite decides the row order, and callers
                        // cannot rely on getting rows back in insert order.
                        sqlCommand.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, GiftWrapExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2BSettings";

                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            // Skipping the loop when there are no rows gives the same result as
                            // letting Read return false at once: in both cases the list stays
                            // empty.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonSettings settings = new AmazonSettings();
                                    // The reads go by column position and must follow the SELECT
                                    // list. A NULL text column is read as null.
                                    settings.IsCommonCustomer = reader.GetBoolean(0);
                                    settings.IsAccountingWithInventory = reader.GetBoolean(1);
                                    settings.IsCommonSalesLedger = reader.GetBoolean(2);
                                    settings.IsCommonGstLedger = reader.GetBoolean(3);
                                    // Text columns are checked with IsDBNull first because
                                    // GetString cannot return a NULL value. The four flag columns
                                    // above have no such check, so each stored row needs a value
                                    // in all four.
                                    settings.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    settings.GiftWrapExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    settings.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    settings.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    settings.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    settings.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    settings.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    settings.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    settings.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    settings.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    settings.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    // A date that cannot be parsed becomes DateTime.MinValue
                                    // instead of throwing.
                                    DateTime.TryParse(reader.GetString(15), out DateTime createdDate);
                                    // DateTime.TryParse with no format uses the current culture,
                                    // so whether the stored text parses also depends on the
                                    // machine's culture settings.
                                    settings.CreatedDate = createdDate;
                                    AmazonSettings.Add(settings);
                                }
                            }
                        }
                    }
                }

                // The list is returned after the reader and connection have closed, so it holds
                // plain objects with no link back to the database.
                return AmazonSettings;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list when there are no rows. The same NULL and date rules apply as for
        /// the main settings.
        /// </summary>
        public List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings()
        {
            try
            {
                // As in GetAmazonB2BSettings, the list exists before the table check and comes
                // back empty for a fresh file.
                List<AmazonGstLedgerSettings> AmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
                CreateAmazonB2BGstLedgerSettingsTable();

                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // The column order in this SELECT fixes the ordinals 0 to 5 read below.
                        // Inserting a column in the middle would shift every later index.
                        sqlCommand.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM AmazonB2BGstLedgerSettings";

                        using (var reader = sqlCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonGstLedgerSettings settings = new AmazonGstLedgerSettings();
                                    settings.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    settings.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    settings.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    settings.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    settings.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    DateTime.TryParse(reader.GetString(5), out DateTime createdDate);
                                    settings.CreatedDate = createdDate;
                                    // No de-duplication happens: two stored rows with the same
                                    // TaxRate both come back in the list, in whatever order SQLite
                                    // returns them.
                                    AmazonGstLedgerSettings.Add(settings);
                                }
                            }
                        }
                    }
                }

                return AmazonGstLedgerSettings;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting amazon gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Both tables are created first, so the DELETE never fails on a fresh file. Rows are
        /// removed, but the tables stay.
        /// </summary>
        public void DeleteAmazonB2BSettings()
        {
            try
            {
                CreateAmazonB2BSettingsTable();
                CreateAmazonB2BGstLedgerSettingsTable();

                using (SQLiteConnection sqlConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqlConnection.Open();
                    // One command runs both statements by swapping its CommandText. No parameters
                    // are involved, so nothing needs clearing between them.
                    using (SQLiteCommand sqlCommand = sqlConnection.CreateCommand())
                    {
                        // The two deletes run without a transaction. If the second one fails, the
                        // main settings are already gone.
                        sqlCommand.CommandText = "DELETE FROM AmazonB2BSettings";
                        // A DELETE with no WHERE clause removes every row in the table, whichever
                        // user or date created it.
                        sqlCommand.ExecuteNonQuery();

                        // The GST ledger rows are cleared second, so a later AddAmazonB2BSettings
                        // call starts from two empty tables.
                        sqlCommand.CommandText = "DELETE FROM AmazonB2BGstLedgerSettings";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting amazon setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
