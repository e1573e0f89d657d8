/*
 * Keeps a second, independent set of column-name pairs, PririRaColumnName to JioColumnName, in the
 * table JioFieldMappingForInventory inside its own per-company SQLite file. It reuses the
 * JioFieldMapping entity but works on a different file and table, so clearing this set leaves the
 * other mapping table untouched. The constructor fixes the file path. Each method then opens a
 * fresh connection, creates the table if it is absent, and does one job: append rows, delete all
 * rows, or read all rows. Any exception is logged and rethrown.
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
    /// The connection string is the only state, so two instances built with the same companyId read
    /// and write the same file.
    /// </summary>
    public class JioFieldMappingForInventoryDl : IJioFieldMappingForInventoryDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only in the constructor, and read by each method to open its own connection.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// The file is
        /// AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\JioFieldMappingForInventory.db. The
        /// folders are created here, and the file itself is created on the first Open because
        /// FailIfMissing=false.
        /// </summary>
        public JioFieldMappingForInventoryDl(Guid companyId)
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
            string currentPath = Path.Combine(subDirPath, "JioFieldMappingForInventory.db");
            // Pooling=false and the using blocks close the file after every call, so no connection
            // outlives a method. The quotes keep spaces in the path inside the Data Source value.
            localDbConnectionString = string.Format("Data Source=\"" + currentPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per item, with the shared userName and a DateTime.Now taken per row.
        /// Nothing is replaced or de-duplicated, so saving a full set again without
        /// DeleteJioFieldMappingsForInventory doubles the rows. A null list still creates the
        /// table. No transaction wraps the loop, so a failure partway leaves the earlier rows
        /// saved.
        /// </summary>
        public void AddJioFieldMappingForInventory(List<JioFieldMapping> JioFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        // IF NOT EXISTS lets any method run first on a new file. It also means an
                        // existing table keeps whatever layout it already has.
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        if (JioFieldMappings != null)
                        {
                            foreach (JioFieldMapping item in JioFieldMappings)
                            {
                                sqliteCmd.CommandText = "INSERT INTO JioFieldMappingForInventory(PririRaColumnName, JioColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JioColumnName, @CreatedBy, @CreatedDate)";
                                // The command is reused for every item, so the previous item's
                                // parameters must be removed before this item's four are added
                                // under the same names.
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
                _logger.Error("Exception while adding Jio field mapping  with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // After logging, the bare throw passes the original exception and stack trace on
                // to the caller.
                throw;
            }
        }

        /// <summary>
        /// Deletes all rows unconditionally but keeps the table, so a later read returns an empty
        /// list. The CREATE step first keeps the DELETE from failing on a file where the table was
        /// never made.
        /// </summary>
        public void DeleteJioFieldMappingsForInventory()
        {
            try
            {
                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "DELETE FROM JioFieldMappingForInventory";
                        sqliteCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a new list on each call, empty rather than null when the table has no rows. With
        /// no ORDER BY, the row order is not set by the query.
        /// </summary>
        public List<JioFieldMapping> GetJioFieldMappingsForInventory()
        {
            try
            {
                List<JioFieldMapping> jioFieldMappings = new List<JioFieldMapping>();

                using (SQLiteConnection sqliteConn = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConn.Open();
                    using (SQLiteCommand sqliteCmd = sqliteConn.CreateCommand())
                    {
                        sqliteCmd.CommandText = "CREATE TABLE IF NOT EXISTS JioFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCmd.ExecuteNonQuery();

                        sqliteCmd.CommandText = "SELECT PririRaColumnName, JioColumnName, CreatedBy, CreatedDate FROM JioFieldMappingForInventory";
                        using (SQLiteDataReader sqliteDataReader = sqliteCmd.ExecuteReader())
                        {
                            // An empty table skips the loop and returns the empty list created
                            // above.
                            if (sqliteDataReader.HasRows == true)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    JioFieldMapping jioFieldMapping = new JioFieldMapping();
                                    jioFieldMapping.PririRaColumnName = sqliteDataReader.IsDBNull(0) ? null : sqliteDataReader.GetString(0);
                                    // A NULL in either column name is read as null.
                                    jioFieldMapping.JioColumnName = sqliteDataReader.IsDBNull(1) ? null : sqliteDataReader.GetString(1);
                                    jioFieldMapping.CreatedBy = sqliteDataReader.IsDBNull(2) ? null : sqliteDataReader.GetString(2);
                                    // The date column is read as a string and parsed using the
                                    // current culture. The parse result is ignored, so text that
                                    // fails to parse gives default(DateTime), 0001-01-01 00:00:00,
                                    // with no error.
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
                _logger.Error("Exception while getting Jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
