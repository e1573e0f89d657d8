/*
 * Persists a mapping from local ledger names to Zoho ledger names in a single SQLite table,
 * ZohoLedgerMap, inside ZohoParentLedgerMap.db under the application-data folder. Each method
 * opens its own connection and creates the table if it is missing, so any of them can be called
 * first on a fresh file. GetLedgersMap reads all rows into ledger-mapping entities, AddLedgersMap
 * appends rows, and DeleteLedgersMap empties the table but keeps it. Replacing the whole map
 * therefore takes a delete followed by an add.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using LocalDbDataLayer.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer
{
    public class ZohoLedgerMappingDl : IZohoLedgerMappingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string localDbConnectionString = string.Empty;

        public ZohoLedgerMappingDl()
        {
            // Directory.CreateDirectory also creates any missing parent folders, so this one call
            // builds the whole PririRaApp\LocalDb\Zoho chain.
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Zoho")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Zoho"));
            }
            // The file name differs from the table name; both are fixed, so every instance reads
            // and writes the same database.
            string path = Path.Combine(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Zoho"), "ZohoParentLedgerMap.db");
            // FailIfMissing=false lets SQLite create the file on first open, and Pooling=false
            // means no pooled connection keeps the file open after a method's using block ends.
            localDbConnectionString = $"Data Source=\"{path}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Builds one entity per row; with no ORDER BY, the order is whatever SQLite returns, and
        /// an empty table gives an empty list, not null.
        /// </summary>
        public List<ILedgerMappingEntity> GetLedgersMap()
        {
            try
            {
                List<ILedgerMappingEntity> ledgerMappingEntities = new List<ILedgerMappingEntity>();
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS ZohoLedgerMap(LedgerName TEXT, ZohoLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();
                        sQLiteCommand.CommandText = "SELECT LedgerName, ZohoLedgerName, CreatedBy, CreatedDate FROM ZohoLedgerMap";
                        using (var reader = sQLiteCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    ILedgerMappingEntity ledgerMappingEntity = new LedgerMappingEntity();
                                    // The table's LedgerName and ZohoLedgerName columns map to
                                    // SourceLedgerName and DestinationLedgerName, and NULL text
                                    // becomes a null property.
                                    ledgerMappingEntity.SourceLedgerName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    ledgerMappingEntity.DestinationLedgerName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    ledgerMappingEntity.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    DateTime dateTime;
                                    // If the stored date text does not parse, dateTime stays at
                                    // DateTime.MinValue, and that is the value CreatedDate
                                    // receives.
                                    DateTime.TryParse(reader.GetString(3), out dateTime);
                                    ledgerMappingEntity.CreatedDate = dateTime;
                                    ledgerMappingEntities.Add(ledgerMappingEntity);
                                }
                            }
                        }
                    }
                }
                return ledgerMappingEntities;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties the table with DELETE instead of dropping it, so the schema stays for the next
        /// AddLedgersMap; creating the table first keeps the delete from failing on a new file.
        /// </summary>
        public void DeleteLedgersMap()
        {
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS ZohoLedgerMap(LedgerName TEXT, ZohoLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();

                        sQLiteCommand.CommandText = "DELETE FROM ZohoLedgerMap";
                        sQLiteCommand.ExecuteNonQuery();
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
        /// Appends one row per entity, stamped with userName and the local time. Pairs already
        /// stored are not checked, so adding an existing mapping stores it twice. A null list only
        /// makes sure the table exists.
        /// </summary>
        public void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, String userName)
        {
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS ZohoLedgerMap(LedgerName TEXT, ZohoLedgerName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();
                        if (ledgerMappingEntities != null)
                        {
                            foreach (var ledgerMappingEntity in ledgerMappingEntities)
                            {
                                sQLiteCommand.CommandText = $"INSERT INTO ZohoLedgerMap(LedgerName, ZohoLedgerName, CreatedBy, CreatedDate) VALUES(@LedgerName, @ZohoLedgerName, @CreatedBy, @CreatedDate)";
                                // The single command is reused for each entity, so its parameters
                                // are cleared before the four new ones are added.
                                sQLiteCommand.Parameters.Clear();
                                SQLiteParameter param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@LedgerName";
                                param.Value = ledgerMappingEntity.SourceLedgerName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@ZohoLedgerName";
                                param.Value = ledgerMappingEntity.DestinationLedgerName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                param.Value = userName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                param.Value = DateTime.Now;
                                sQLiteCommand.Parameters.Add(param);
                                // Each insert commits on its own outside a transaction; an
                                // exception midway keeps the earlier rows, is logged below and is
                                // rethrown.
                                sQLiteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
