/*
 * Saves, clears and reads back one company's fee ledger mappings. Each mapping is a
 * JioFeesLedgerName and JioFeesLedgerValue pair, stamped with who saved it and when, and kept in a
 * SQLite file of its own. The constructor fixes that file's path in localDbConnectionString, and
 * each method opens, uses and disposes its own connection on it. Each method first runs the same
 * CREATE TABLE IF NOT EXISTS, so the methods can be called in any order on a new file. Adding only
 * appends, so replacing the whole set means calling DeleteJioFeesLedgerMapper and then
 * AddJioFeesLedgerMapper.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioFeesLedgerMapperDl : IJioFeesLedgerMapperDl
    {
        /// <summary>
        /// The declaring type of the initializer is this class, so log entries are tagged with
        /// JioFeesLedgerMapperDl.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Written once by the constructor and only read afterwards, so an instance stays tied to
        /// the one company file it was built for.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// The path is
        /// AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\JioFeesLedgerMapping.db, so each
        /// company gets its own database file. Only the folders are created here. With
        /// FailIfMissing=false, SQLite creates the file on the first Open.
        /// </summary>
        public JioFeesLedgerMapperDl(Guid companyId)
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string subDirPath = Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(subDirPath))
            {
                Directory.CreateDirectory(subDirPath);
            }
            string currentPath = Path.Combine(subDirPath, "JioFeesLedgerMapping.db");
            // Quoting the path keeps any spaces in the AppData folder inside the Data Source
            // value. With Pooling=false, disposing a connection closes the file rather than
            // parking the connection in a pool, so no handle outlives a method call.
            localDbConnectionString = string.Format("Data Source=\"" + currentPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Inserts one row per list item, all with the same userName and each with its own
        /// DateTime.Now, so rows from one call can differ slightly in time. A null list only
        /// creates the table, and an empty list writes nothing. Duplicates are stored as separate
        /// rows. With no transaction, each INSERT commits on its own, so rows written before a
        /// failure stay.
        /// </summary>
        public void AddJioFeesLedgerMapper(List<JioFeesMapping> jioFeesMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFeesLedgerMapping(JioFeesLedgerName TEXT, JioFeesLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        if (jioFeesMappings != null)
                        {
                            foreach (JioFeesMapping item in jioFeesMappings)
                            {
                                sqliteCmd.CommandText = "INSERT INTO JioFeesLedgerMapping(JioFeesLedgerName, JioFeesLedgerValue, CreatedBy, CreatedDate) VALUES(@JioFeesLedgerName, @JioFeesLedgerValue, @CreatedBy, @CreatedDate)";
                                // The same command object is reused for every item. Without
                                // clearing, each item's four parameters would stack on top of the
                                // previous item's under the same names.
                                sqliteCmd.Parameters.Clear();

                                var jioFeesLedgerName = sqliteCmd.CreateParameter();
                                jioFeesLedgerName.ParameterName = "@JioFeesLedgerName";
                                jioFeesLedgerName.Value = item.JioFeesLedgerName;
                                sqliteCmd.Parameters.Add(jioFeesLedgerName);

                                var jioFeesLedgerValue = sqliteCmd.CreateParameter();
                                jioFeesLedgerValue.ParameterName = "@JioFeesLedgerValue";
                                jioFeesLedgerValue.Value = item.JioFeesLedgerValue;
                                sqliteCmd.Parameters.Add(jioFeesLedgerValue);

                                var createdBy = sqliteCmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                createdBy.Value = userName;
                                sqliteCmd.Parameters.Add(createdBy);

                                var createdDate = sqliteCmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                createdDate.Value = DateTime.Now;
                                sqliteCmd.Parameters.Add(createdDate);
                                sqliteCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio fees mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The bare throw rethrows the original exception with its stack trace after it is
                // logged, so the caller still has to handle the failure.
                throw;
            }
        }

        /// <summary>
        /// Removes every row with no condition but keeps the table and the file, so a later Get
        /// returns an empty list. The table is created first so that DELETE does not fail with a
        /// missing table on a new file.
        /// </summary>
        public void DeleteJioFeesLedgerMapper()
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFeesLedgerMapping(JioFeesLedgerName TEXT, JioFeesLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "DELETE FROM JioFeesLedgerMapping";
                        sqliteCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio fees mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a new list on each call. It is empty, never null, when there are no rows. The
        /// SELECT has no ORDER BY, so the query does not fix the order of the returned rows.
        /// </summary>
        public List<JioFeesMapping> GetJioFeesLedgerMapper()
        {
            try
            {
                List<JioFeesMapping> jioFeesMappings = new List<JioFeesMapping>();

                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFeesLedgerMapping(JioFeesLedgerName TEXT, JioFeesLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "SELECT JioFeesLedgerName, JioFeesLedgerValue, CreatedBy, CreatedDate FROM JioFeesLedgerMapping";
                        using (SQLiteDataReader sqliteDataReader = sqliteCmd.ExecuteReader())
                        {
                            if (sqliteDataReader.HasRows == true)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    JioFeesMapping jioFeesMapping = new JioFeesMapping();
                                    // A NULL name is read as null, and a NULL value as an empty
                                    // string.
                                    jioFeesMapping.JioFeesLedgerName = sqliteDataReader.IsDBNull(0) ? null : sqliteDataReader.GetString(0);
                                    jioFeesMapping.JioFeesLedgerValue = sqliteDataReader.IsDBNull(1) ? string.Empty : sqliteDataReader.GetString(1);
                                    jioFeesMapping.CreatedBy = sqliteDataReader.IsDBNull(2) ? null : sqliteDataReader.GetString(2);
                                    // The date column is read as a string and parsed with
                                    // current-culture rules. The TryParse result is ignored, so
                                    // text that does not parse leaves createdDate at
                                    // default(DateTime), 0001-01-01 00:00:00, instead of raising
                                    // an error.
                                    DateTime.TryParse(sqliteDataReader.GetString(3), out DateTime createdDate);
                                    jioFeesMapping.CreatedDate = createdDate;
                                    jioFeesMappings.Add(jioFeesMapping);
                                }
                            }
                        }
                    }
                }

                return jioFeesMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio fees ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
