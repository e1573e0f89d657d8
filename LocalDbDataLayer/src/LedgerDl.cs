/*
 * The constructor only builds the folders and the connection string from the company Guid and
 * ledger id. The LedgerNarrationMap table is created by whichever method runs first, so any of the
 * three methods can be the first call on a new file. Rows are grouped by a context name: reads and
 * deletes touch only the requested context, while one add can write several contexts. Every method
 * opens and disposes its own connection, logs any exception with its detail and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SQLite;
using System.Data.Common;
using BusinessEntity.Interface;
using BusinessEntity;
using System.IO;
using log4net;
using Utility;

namespace LocalDbDataLayer
{
    /// <summary>
    /// Stores narration maps for one company and ledger, in a separate database file per ledger.
    /// </summary>
    public class LedgerDl : Interface.ILedgerDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Set once by the constructor and shared by all three methods. Each method opens its own
        /// connection with it, so no connection outlives a call.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// A null ledgerId throws here when the path is built.
        /// </summary>
        public LedgerDl(Guid companyId, string ledgerId)
        {
            // Set up database file path..
            string dbRootDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The folders are made before any connection opens, because SQLite can create the
            // database file but not a missing folder.
            if (!Directory.Exists(Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally"));
            
            // companyId.ToString() gives the Guid's hyphenated form without braces, so each
            // company gets one folder named by it.
            var localDbCompanyPath = Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbCompanyPath))
                Directory.CreateDirectory(localDbCompanyPath);
             
            // Example: ...\LocalDb\Tally\{companyId}\{ledgerId}\LedgerNarrationMap.db. Each pair
            // of company and ledger gets its own file.
            var localDbCompanyLedgerPath =  Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), ledgerId.ToString());
            // Logged at Info on every construction, so each new LedgerDl writes one line with its
            // path.
            _logger.Info("localDbCompanyLedgerPath : " + localDbCompanyLedgerPath);
            if (!Directory.Exists(localDbCompanyLedgerPath))
                      Directory.CreateDirectory(localDbCompanyLedgerPath);

            string dbFilePath = Path.Combine(localDbCompanyLedgerPath, "LedgerNarrationMap.db");

            // Same options as the usage store. Pooling=false makes each Dispose really close the
            // file, and FailIfMissing=false lets the first Open create it. No column here holds a
            // Guid, so BinaryGUID does not affect these queries.
            localDbConnectionString = string.Format(@"Data Source=""" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }
        /// <summary>
        /// Get all ledger narrations
        /// </summary>
        public List<ILedgerNarrationEntity> GetLedgerNarrations(PririRaContext pririRaContext)
        {
            try
            {
                // Built before the connection opens, so a context with no rows yields an empty
                // list, never null.
                List<ILedgerNarrationEntity> ledgerNarrations = new List<ILedgerNarrationEntity>();

                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        //Create table if not exists..
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS LedgerNarrationMap(LedgerName TEXT, Narration TEXT, Context TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Creating the table before the SELECT means a freshly created file
                        // returns no rows instead of failing on a missing table.
                        cmd.ExecuteNonQuery();

                        // There is no ORDER BY, so rows come back in whatever order SQLite gives.
                        cmd.CommandText = "SELECT LedgerName, Narration, Context, CreatedBy, CreatedDate FROM LedgerNarrationMap WHERE Context = @Context";

                        SQLiteParameter contextParam = cmd.CreateParameter();
                        contextParam.ParameterName = "@Context";
                        // The context is stored and matched by its enum name. Renaming an enum
                        // member orphans rows already saved under the old name.
                        contextParam.Value = pririRaContext.ToString();
                        cmd.Parameters.Add(contextParam);

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    ILedgerNarrationEntity ledgerNarration = new LedgerNarrationEntity();

                                    ledgerNarration.LedgerName = rdr.GetString(0);
                                    ledgerNarration.Narration = rdr.GetString(1);

                                    PririRaContext ctx;
                                    // An unrecognised stored name leaves ctx at the enum's default
                                    // value.
                                    Enum.TryParse(rdr.GetString(2), out ctx);
                                    ledgerNarration.PririRaContext = ctx;

                                    ledgerNarration.CreatedBy = rdr.GetString(3);

                                    DateTime createdDate;
                                    // CreatedDate is read back as text and parsed. A value that
                                    // does not parse leaves createdDate at DateTime.MinValue
                                    // instead of throwing.
                                    DateTime.TryParse(rdr.GetString(4), out createdDate);
                                    ledgerNarration.CreatedDate = createdDate;

                                    ledgerNarrations.Add(ledgerNarration);
                                }
                            }
                        }
                    }
                }

                return ledgerNarrations;
            }
            catch (Exception ex)
            {
                // The log line names the context, so a failure can be traced to one context before
                // the exception is rethrown.
                _logger.Error("Exception while getting ledger narration map for " + pririRaContext.ToString() + ". Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delete all ledger narration for context
        /// </summary>
        public void DeleteLedgerNarration(PririRaContext pririRaContext)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS LedgerNarrationMap(LedgerName TEXT, Narration TEXT, Context TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Creating the table first lets a delete on a brand-new file succeed and
                        // remove nothing.
                        cmd.ExecuteNonQuery();

                        // Only the given context's rows are removed. Rows saved under other
                        // contexts stay in the same file.
                        cmd.CommandText = @"DELETE FROM LedgerNarrationMap WHERE Context = @Context";

                        SQLiteParameter contextParam = cmd.CreateParameter();
                        contextParam.ParameterName = "@Context";
                        contextParam.Value = pririRaContext.ToString();
                        cmd.Parameters.Add(contextParam);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Exception while deleting ledger narration for context {0}. Exception: {1}", pririRaContext, ExceptionUtility.GetExceptionDetail(ex)));
                throw;
            }
        }

        /// <summary>
        /// Add ledger narration
        /// </summary>
        public void AddLedgerNarration(List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS LedgerNarrationMap(LedgerName TEXT, Narration TEXT, Context TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null list still creates the table but inserts nothing, as an empty
                        // list does.
                        if (ledgerNarrationEntities != null)
                        {
                            // Each row is inserted as its own statement with no transaction, so if
                            // one insert fails, the rows before it stay saved. The table has no
                            // key and nothing checks for an existing row, so adding the same
                            // ledger twice stores two rows and GetLedgerNarrations returns both.
                            foreach (ILedgerNarrationEntity ledgerNarration in ledgerNarrationEntities)
                            {
                                cmd.CommandText = @"INSERT INTO LedgerNarrationMap(LedgerName, Narration, Context, CreatedBy, CreatedDate) VALUES(@LedgerName, @Narration, @Context, @CreatedBy, @CreatedDate)";
                                // The command is reused for every row. Without clearing, each pass
                                // would add another set of parameters under the same names.
                                cmd.Parameters.Clear();

                                SQLiteParameter ledgerNameParam = cmd.CreateParameter();
                                ledgerNameParam.ParameterName = "@LedgerName";
                                ledgerNameParam.Value = ledgerNarration.LedgerName;
                                cmd.Parameters.Add(ledgerNameParam);

                                SQLiteParameter narrationParam = cmd.CreateParameter();
                                narrationParam.ParameterName = "@Narration";
                                narrationParam.Value = ledgerNarration.Narration;
                                cmd.Parameters.Add(narrationParam);

                                SQLiteParameter contextParam = cmd.CreateParameter();
                                contextParam.ParameterName = "@Context";
                                // Each row keeps its own context, so one batch can hold several
                                // contexts.
                                contextParam.Value = ledgerNarration.PririRaContext.ToString();
                                cmd.Parameters.Add(contextParam);

                                SQLiteParameter createdByParam = cmd.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                // Every row in the batch gets the same userName as CreatedBy.
                                createdByParam.Value = userName;
                                cmd.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = cmd.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // DateTime.Now is read per row at insert time, so rows in one
                                // batch can carry slightly different local times.
                                createdDateParam.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParam);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding ledger narration map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
