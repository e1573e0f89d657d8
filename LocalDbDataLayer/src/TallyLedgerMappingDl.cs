/*
 * Persists a mapping from source ledger names to Tally ledger names in a SQLite file under a Tally
 * subfolder of the local data folder. The constructor sets up the folder and the connection
 * string. Each of the three methods opens its own connection and creates the TallyLedgerMap table
 * if needed. It then reads every row, deletes every row, or inserts the given mappings stamped
 * with the user name and current time. Within this class, replacing the whole mapping means
 * calling DeleteLedgersMap and then AddLedgersMap, which run on separate connections with no
 * shared transaction. Failures are logged and rethrown.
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
    public class TallyLedgerMappingDl : Interface.ITallyLedgerMappingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Shared by all three methods and set once in the constructor.
        /// </summary>
        string localDbConnectionString = string.Empty;
        public TallyLedgerMappingDl()
        {
            // Set up database file path..
            string dbRootDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Creates the Tally folder, along with any missing parent folders, before the first
            // connection, so Open can create the database file in it.
            if (!Directory.Exists(Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally"));
            
            // The file name differs from the table name: the file is TallyParentLedgerMap.db while
            // the table is TallyLedgerMap.
            string dbFilePath = Path.Combine(Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "Tally"), "TallyParentLedgerMap.db");

            // FailIfMissing=false lets the first Open create the file, and Pooling=false releases
            // the file when each connection is disposed.
            localDbConnectionString = string.Format(@"Data Source=""" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Get all ledger maps
        /// </summary>
        public List<ILedgerMappingEntity> GetLedgersMap()
        {
            try
            {
                List<ILedgerMappingEntity> ledgerMaps = new List<ILedgerMappingEntity>();

                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        //Create table if not exists..
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS TallyLedgerMap(LedgerName TEXT, TallyLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Makes the read work on a fresh file, where the table is created empty
                        // and the method returns an empty list.
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT LedgerName, TallyLedgerName, CreatedBy, CreatedDate FROM TallyLedgerMap";

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    ILedgerMappingEntity ledgerMap = new LedgerMappingEntity();

                                    // Column LedgerName fills SourceLedgerName and TallyLedgerName
                                    // fills DestinationLedgerName. A NULL in any of the first
                                    // three columns becomes null on the entity instead of
                                    // throwing.
                                    ledgerMap.SourceLedgerName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    ledgerMap.DestinationLedgerName = rdr.IsDBNull(1) ? null : rdr.GetString(1);

                                    ledgerMap.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);

                                    DateTime createdDate;
                                    // CreatedDate is parsed from its text, and an unparsable value
                                    // leaves DateTime.MinValue on the entity.
                                    DateTime.TryParse(rdr.GetString(3), out createdDate);
                                    ledgerMap.CreatedDate = createdDate;

                                    ledgerMaps.Add(ledgerMap);
                                }
                            }
                        }
                    }
                }

                return ledgerMaps;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delete all ledger maps
        /// </summary>
        public void DeleteLedgersMap()
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS TallyLedgerMap(LedgerName TEXT, TallyLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // Clears all mappings while keeping the table, so a following
                        // GetLedgersMap returns an empty list.
                        cmd.CommandText = @"DELETE FROM TallyLedgerMap";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Add ledger maps
        /// </summary>
        public void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS TallyLedgerMap(LedgerName TEXT, TallyLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null list inserts nothing, though the table is still created.
                        if (ledgerMappingEntities != null)
                        {
                            foreach (ILedgerMappingEntity ledgerMap in ledgerMappingEntities)
                            {
                                cmd.CommandText = @"INSERT INTO TallyLedgerMap(LedgerName, TallyLedgerName, CreatedBy, CreatedDate) VALUES(@LedgerName, @TallyLedgerName, @CreatedBy, @CreatedDate)";
                                // The command is reused for each mapping, so old parameters are
                                // cleared before the new set is added.
                                cmd.Parameters.Clear();

                                SQLiteParameter ledgerNameParam = cmd.CreateParameter();
                                ledgerNameParam.ParameterName = "@LedgerName";
                                // Source and destination names are stored as given. There is no
                                // uniqueness check, so the same source name can be inserted more
                                // than once.
                                ledgerNameParam.Value = ledgerMap.SourceLedgerName;
                                cmd.Parameters.Add(ledgerNameParam);

                                SQLiteParameter tallyLedgerNameParam = cmd.CreateParameter();
                                tallyLedgerNameParam.ParameterName = "@TallyLedgerName";
                                tallyLedgerNameParam.Value = ledgerMap.DestinationLedgerName;
                                cmd.Parameters.Add(tallyLedgerNameParam);

                                SQLiteParameter createdByParam = cmd.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                // Every row in one call gets the same userName, whatever the
                                // entity holds in CreatedBy.
                                createdByParam.Value = userName;
                                cmd.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = cmd.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // Local time at insert, which GetLedgersMap later parses back
                                // through DateTime.TryParse.
                                createdDateParam.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParam);

                                // Each insert commits by itself with no transaction, so an error
                                // midway keeps the rows already added in this call.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows the original exception, stack trace intact, after logging it.
                throw;
            }
        }
    }
}
