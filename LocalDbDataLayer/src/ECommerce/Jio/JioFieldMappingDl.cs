/*
 * Saves, clears and reads back one company's list of column-name pairs, PririRaColumnName to
 * JioColumnName, in a table named JioFieldMapping. The constructor turns the company id into a
 * file path held in localDbConnectionString. Each of the three methods then opens its own
 * short-lived connection, ensures the table exists, and runs its one statement. Because no method
 * depends on another having run, reading a company that has never saved anything just yields an
 * empty list. Errors are logged through the class logger and rethrown unchanged.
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
    /// <summary>
    /// Keeps one company's sales column mappings, each pairing an PririRa column with a Jio
    /// export column, in its own SQLite file. This is separate from the inventory mappings, so each
    /// set can be cleared on its own.
    /// </summary>
    public class JioFieldMappingDl : IJioFieldMappingDl
    {
        /// <summary>
        /// GetCurrentMethod inside a field initializer has this class as its declaring type, so log
        /// lines identify JioFieldMappingDl.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The only state the class holds. It is set in the constructor and read by every method,
        /// so one instance always works on one company's file.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// The file is AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\JioFieldMapping.db.
        /// Only the folders are made here. With FailIfMissing=false, SQLite creates the file on the
        /// first Open.
        /// </summary>
        public JioFieldMappingDl(Guid companyId)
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
            string currentPath = Path.Combine(subDirPath, "JioFieldMapping.db");
            // The quotes keep spaces in the path intact. Pooling=false together with the using
            // blocks means the file is closed at the end of each method, and no connection is held
            // between calls.
            localDbConnectionString = string.Format("Data Source=\"" + currentPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Always appends and never de-duplicates, so a repeated PririRaColumnName gives several
        /// rows. Callers replacing the set should call DeleteJioFieldMappings first. A null list
        /// only creates the table. Inserts run without a transaction, so rows written before a
        /// failure remain.
        /// </summary>
        public void AddJioFieldMapping(List<JioFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        // All three methods carry a copy of this CREATE statement, so a schema
                        // change has to be made in each copy. Because of IF NOT EXISTS, a file
                        // that already has the table keeps its old layout.
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        if (jioFieldMappings != null)
                        {
                            foreach (JioFieldMapping item in jioFieldMappings)
                            {
                                sqliteCmd.CommandText = "INSERT INTO JioFieldMapping(PririRaColumnName, JioColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JioColumnName, @CreatedBy, @CreatedDate)";
                                // The command and its parameter list are reused on every pass, so
                                // clearing stops one item's parameters from piling up under the
                                // next item's identical names.
                                sqliteCmd.Parameters.Clear();
                                var jioFieldName = sqliteCmd.CreateParameter();
                                jioFieldName.ParameterName = "@PririRaColumnName";
                                jioFieldName.Value = item.PririRaColumnName;
                                sqliteCmd.Parameters.Add(jioFieldName);

                                var jioColumnName = sqliteCmd.CreateParameter();
                                jioColumnName.ParameterName = "@JioColumnName";
                                jioColumnName.Value = item.JioColumnName;
                                sqliteCmd.Parameters.Add(jioColumnName);

                                var createdBy = sqliteCmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                createdBy.Value = userName;
                                sqliteCmd.Parameters.Add(createdBy);

                                var createdDate = sqliteCmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Local time, read separately for each row, so one call can stamp
                                // its rows with slightly different times.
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
                _logger.Error("Exception while adding Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; keeps the original exception and stack trace after the log entry, so
                // handling stays with the caller.
                throw;
            }
        }

        /// <summary>
        /// Deletes every row with no condition and leaves an empty table in place, so a following
        /// GetJioFieldMappings returns an empty list. The table is created first so the DELETE also
        /// runs on a file that never held mappings.
        /// </summary>
        public void DeleteJioFieldMappings()
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "DELETE FROM JioFieldMapping";
                        sqliteCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns a fresh list on each call, empty rather than null when there are no rows. The
        /// SELECT has no ORDER BY, so the order of the results is not fixed by the query.
        /// </summary>
        public List<JioFieldMapping> GetJioFieldMappings()
        {
            try
            {
                List<JioFieldMapping> jioFieldMappings = new List<JioFieldMapping>();

                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "SELECT PririRaColumnName, JioColumnName, CreatedBy, CreatedDate FROM JioFieldMapping";
                        using (SQLiteDataReader sqliteDataReader = sqliteCmd.ExecuteReader())
                        {
                            // On an empty table the loop is skipped, and the empty list made above
                            // is returned.
                            if (sqliteDataReader.HasRows == true)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    JioFieldMapping jioFieldMapping = new JioFieldMapping();
                                    // A NULL in either column name is read as null.
                                    jioFieldMapping.PririRaColumnName = sqliteDataReader.IsDBNull(0) ? null : sqliteDataReader.GetString(0);
                                    jioFieldMapping.JioColumnName = sqliteDataReader.IsDBNull(1) ? null : sqliteDataReader.GetString(1);
                                    jioFieldMapping.CreatedBy = sqliteDataReader.IsDBNull(2) ? null : sqliteDataReader.GetString(2);
                                    // CreatedDate is read as a string and parsed with the current
                                    // culture. The result of TryParse is not checked, so text that
                                    // fails to parse leaves createdDate at default(DateTime),
                                    // 0001-01-01 00:00:00, instead of raising an error.
                                    DateTime.TryParse(sqliteDataReader.GetString(3), out DateTime createdDate);
                                    jioFieldMapping.CreatedDate = createdDate;
                                    jioFieldMappings.Add(jioFieldMapping);
                                }
                            }
                        }
                    }
                }

                return jioFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
