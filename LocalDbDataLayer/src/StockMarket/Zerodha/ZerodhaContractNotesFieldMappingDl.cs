/*
 * Keeps a list of contract-note column-name mappings in a per-company SQLite file, and can read
 * them back or wipe them. The constructor works out the file path, creates any missing folders and
 * stores the connection string. Each method then opens its own short-lived connection and first
 * runs CREATE TABLE IF NOT EXISTS, so the methods can be called in any order on a brand-new file.
 * Adding only appends rows, so replacing the stored set means calling the delete method before the
 * add method. Every failure is logged and then rethrown to the caller.
 */
using BusinessEntity.StockMarket.Zerodha;
using LocalDbDataLayer.Interface.StockMarket.Zerodha;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.StockMarket.Zerodha
{
    public class ZerodhaContractNotesFieldMappingDl : IZerodhaContractNotesFieldMappingDl
    {
        #region Private Members

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and shared by all three methods; each opens a new connection
        /// with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        /// The Guid's default string form becomes the folder name, so each company gets its own
        /// database file. The file itself is not created here; SQLite creates it on the first Open
        /// because FailIfMissing=false.
        /// </summary>
        public ZerodhaContractNotesFieldMappingDl(Guid companyId)
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Makes sure the shared parent folder exists before the company subfolder is built
            // beneath it.
            if (!Directory.Exists(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            var tallyDb = Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyDb))
            {
                Directory.CreateDirectory(tallyDb);
            }
            var localDbFile = Path.Combine(tallyDb, "ZerodhaContractNotesFieldMapping.db");
            // The quotes around the path keep spaces in the profile folder from splitting the Data
            // Source value. Pooling=false lets each disposed connection release the file.
            // BinaryGUID=False makes any Guid values be stored as text.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFile + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Inserts one row per mapping and stamps each with userName and the current time. A null
        /// or empty list only ensures the table exists. The table has no key, so duplicate mappings
        /// are stored again. Each insert commits on its own, so a failure partway through keeps the
        /// rows already written.
        /// </summary>
        public void AddZerodhaContractNotesFieldMapping(List<ZerodhaContractNotesFieldMapping> zerodhaContractNotesFieldMappings, string userName)
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Runs before any insert so that the first call against a fresh file does
                        // not fail for lack of a table.
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ZerodhaContractNotesFieldMapping(PririRaColumnName TEXT, ZerodhaContractNotesColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        if (zerodhaContractNotesFieldMappings != null)
                        {
                            foreach (var zerodhaContractNotesFieldMapping in zerodhaContractNotesFieldMappings)
                            {
                                // The same command object is reused for every row, and its
                                // parameter collection is cleared on each pass.
                                sqliteCommand.CommandText = @"INSERT INTO ZerodhaContractNotesFieldMapping(PririRaColumnName, ZerodhaContractNotesColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @ZerodhaContractNotesColumnName, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();
                                
                                var pririRaColumnName = sqliteCommand.CreateParameter();
                                pririRaColumnName.ParameterName = "@PririRaColumnName";
                                pririRaColumnName.Value = zerodhaContractNotesFieldMapping.PririRaColumnName;
                                sqliteCommand.Parameters.Add(pririRaColumnName);

                                var zerodhaContractNotesColumnName = sqliteCommand.CreateParameter();
                                zerodhaContractNotesColumnName.ParameterName = "@ZerodhaContractNotesColumnName";
                                zerodhaContractNotesColumnName.Value = zerodhaContractNotesFieldMapping.ZerodhaContractNotesColumnName;
                                sqliteCommand.Parameters.Add(zerodhaContractNotesColumnName);

                                var createdBy = sqliteCommand.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                // The same user name is written on every row of this call.
                                createdBy.Value = userName;
                                sqliteCommand.Parameters.Add(createdBy);

                                var createdDate = sqliteCommand.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Local time, not UTC; the read method parses this column back
                                // from text.
                                createdDate.Value = DateTime.Now;
                                sqliteCommand.Parameters.Add(createdDate);

                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrowing with a bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Empties the table for this company's file but keeps the table, ready for a following
        /// add.
        /// </summary>
        public void DeleteZerodhaContractNotesFieldMappings()
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Creating the table first keeps the DELETE from failing when nothing has
                        // been saved yet.
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ZerodhaContractNotesFieldMapping(PririRaColumnName TEXT, ZerodhaContractNotesColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = @"DELETE FROM ZerodhaContractNotesFieldMapping";
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row in the order the reader yields it, with no filtering. If the
        /// table is empty or new, the result is an empty list, not null.
        /// </summary>
        public List<ZerodhaContractNotesFieldMapping> GetZerodhaContractNotesFieldMappings()
        {
            try
            {
                var zerodhaContractNotesFieldMappings = new List<ZerodhaContractNotesFieldMapping>();
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        sqliteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ZerodhaContractNotesFieldMapping(PririRaColumnName TEXT, ZerodhaContractNotesColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = @"SELECT PririRaColumnName, ZerodhaContractNotesColumnName, CreatedBy, CreatedDate FROM ZerodhaContractNotesFieldMapping";
                        // The reader is disposed before the connection, so the file is released
                        // when the method returns.
                        using (SQLiteDataReader reader = sqliteCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var zerodhaContractNotesFieldMapping = new ZerodhaContractNotesFieldMapping();
                                    // A NULL text column is read as null.
                                    zerodhaContractNotesFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    zerodhaContractNotesFieldMapping.ZerodhaContractNotesColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    zerodhaContractNotesFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // The date is stored as text and parsed with the current
                                    // culture. If parsing fails, createdDate stays at its out
                                    // default, DateTime.MinValue, so a row with an unreadable date
                                    // still loads.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    zerodhaContractNotesFieldMapping.CreatedDate = createdDate;

                                    zerodhaContractNotesFieldMappings.Add(zerodhaContractNotesFieldMapping);
                                }
                            }
                        }
                    }
                }

                return zerodhaContractNotesFieldMappings;
            }
            catch (Exception ex)
            {
                // The details from ExceptionUtility go into the log, and the same exception then
                // reaches the caller.
                _logger.Error($"Exception while getting contract notes field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}
