/*
 * Keeps Jio TCS ledger name/value mappings in a SQLite file per company, under the current user's
 * application-data folder. The constructor only works out the file path and connection string.
 * Add, delete and get each open their own connection and run the same CREATE TABLE IF NOT EXISTS
 * statement before their main work, so they can be called in any order on a new file. Adding
 * appends rows, so replacing the mapping takes a delete first, and every error is logged and
 * rethrown.
 */
using BusinessEntity.ECommerce.Jio;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioTcsLedgerMapperDl : Interface.ECommerce.Jio.IJioTcsLedgerMapperDl
    {
        /// <summary>
        /// Receives the exception detail from every catch block before the exception is rethrown.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor and used by every method to open a new connection.
        /// </summary>
        private string localDbConnectionString = String.Empty;

        //To create and open local database connection with jio tcs

        /// <summary>
        /// To create and open local database connection with jio tcs
        /// </summary>
        public JioTcsLedgerMapperDl(Guid companyId)
        {
            // The current user's roaming application-data folder, so each account keeps separate
            // mappings.
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally"));
            }
            string localDbPath = Path.Combine(userFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbPath))
            {
                Directory.CreateDirectory(localDbPath);
            }
            // A separate file from the sales-return settings, in the same per-company folder.
            string localDbName = Path.Combine(localDbPath, "JioTcsLedgerMapping.db");
            // Same options as the settings file: SQLite creates the file on first Open, pooling is
            // off, and Guids are stored as text.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbName + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #region Jio Tcs

        //To add jio Tcs

        /// <summary>
        /// To add jio Tcs
        /// </summary>
        /// <param name="jioTcsMappings"></param>
        /// <param name="userName"></param>
        public void AddJioTcsLedgerMapper(List<JioTcsMapping> jioTcsMappings, string userName)
        {
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // This exact statement also appears in delete and get, so any column
                        // change has to be made in all three places. It runs on the same command
                        // that is then reused for the inserts.
                        dbCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioTcsLedgerMapping(JioTcsLedgerName TEXT, JioTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        dbCommand.ExecuteNonQuery();

                        // A null list leaves the table created but empty of new rows.
                        if (jioTcsMappings != null)
                        {
                            // Each mapping is appended as a new row and commits on its own, so
                            // rows inserted before a failing one stay.
                            foreach (var jioTcs in jioTcsMappings)
                            {
                                //To save jioTcs
                                dbCommand.CommandText = "INSERT INTO JioTcsLedgerMapping(JioTcsLedgerName, JioTcsLedgerValue, CreatedBy, CreatedDate) VALUES(@JioTcsLedgerName, @JioTcsLedgerValue, @CreatedBy, @CreatedDate)";
                                // Clears the previous row's parameters from the reused command.
                                dbCommand.Parameters.Clear();

                                SQLiteParameter JioTcsLedgerName = dbCommand.CreateParameter();
                                JioTcsLedgerName.ParameterName = "@JioTcsLedgerName";
                                JioTcsLedgerName.Value = jioTcs.JioTcsLedgerName;
                                dbCommand.Parameters.Add(JioTcsLedgerName);

                                SQLiteParameter JioTcsLedgerValue = dbCommand.CreateParameter();
                                JioTcsLedgerValue.ParameterName = "@JioTcsLedgerValue";
                                JioTcsLedgerValue.Value = jioTcs.JioTcsLedgerValue;
                                dbCommand.Parameters.Add(JioTcsLedgerValue);

                                SQLiteParameter CreatedBy = dbCommand.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                // All rows from one call share this userName.
                                CreatedBy.Value = userName;
                                dbCommand.Parameters.Add(CreatedBy);

                                SQLiteParameter CreatedDate = dbCommand.CreateParameter();
                                CreatedDate.ParameterName = "@CreatedDate";
                                // Local time, read separately for each row.
                                CreatedDate.Value = DateTime.Now;
                                dbCommand.Parameters.Add(CreatedDate);

                                dbCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while adding Jio Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To delete jio Tcs

        /// <summary>
        /// To delete jio Tcs
        /// </summary>
        public void DeleteJioTcsLedgerMapper()
        {
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        // Creating the table first lets the DELETE run without error on a file
                        // that was never written to.
                        dbCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioTcsLedgerMapping(JioTcsLedgerName TEXT, JioTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        dbCommand.ExecuteNonQuery();

                        //To delete jio Tcs
                        dbCommand.CommandText = "DELETE FROM JioTcsLedgerMapping";

                        // No WHERE clause, so every mapping row is removed.
                        dbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while deleting Jio Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        //To get jio Tcs

        /// <summary>
        /// To get jio Tcs
        /// </summary>
        /// <returns></returns>
        public List<JioTcsMapping> GetJioTcsLedgerMapper()
        {
            try
            {
                // Returned empty, never null, when the table has no rows.
                List<JioTcsMapping> jioTcsMappingList = new List<JioTcsMapping>();

                using (SQLiteConnection cnn = new SQLiteConnection(this.localDbConnectionString))
                {
                    cnn.Open();

                    using (var dbCommand = cnn.CreateCommand())
                    {
                        dbCommand.CommandText = "CREATE TABLE IF NOT EXISTS JioTcsLedgerMapping(JioTcsLedgerName TEXT, JioTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        dbCommand.ExecuteNonQuery();

                        // With no ORDER BY, SQLite does not guarantee the order of the rows, so
                        // callers should not rely on it.
                        dbCommand.CommandText = "SELECT JioTcsLedgerName, JioTcsLedgerValue, CreatedBy, CreatedDate FROM JioTcsLedgerMapping";

                        using (var dbDataReader = dbCommand.ExecuteReader())
                        {
                            if (dbDataReader.HasRows)
                            {
                                while (dbDataReader.Read())
                                {
                                    var jioTcs = new JioTcsMapping();
                                    jioTcs.JioTcsLedgerName = dbDataReader.IsDBNull(0) ? null : dbDataReader.GetString(0);
                                    // A NULL value is read as an empty string, and a NULL name or
                                    // CreatedBy as null.
                                    jioTcs.JioTcsLedgerValue = dbDataReader.IsDBNull(1) ? String.Empty : dbDataReader.GetString(1);
                                    jioTcs.CreatedBy = dbDataReader.IsDBNull(2) ? null : dbDataReader.GetString(2);

                                    // The TryParse result is ignored, so an unparsable date gives
                                    // DateTime.MinValue instead of an exception.
                                    DateTime.TryParse(dbDataReader.GetString(3), out DateTime createdDate);
                                    jioTcs.CreatedDate = createdDate;

                                    jioTcsMappingList.Add(jioTcs);
                                }
                            }
                        }
                    }
                }

                return jioTcsMappingList;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while getting Jio Tcs ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        #endregion
    }
}
