/*
 * Keeps a per-company list of column-name pairs in a local SQLite file, each row pairing a
 * PririRaColumnName with a FlipkartColumnName and stamped with the user name and the local time of
 * the insert. The constructor only works out the file path and builds the connection string. Each
 * public method then opens its own connection, runs CREATE TABLE IF NOT EXISTS so it also works on
 * a brand-new file, does its one job and closes the connection. Adding appends without removing
 * earlier rows, so replacing the whole set means calling
 * DeleteFlipkartPaymentSettlementFieldMappings first. Any failure is logged and rethrown.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SQLite;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    public class FlipkartPaymentSettlementFieldMappingDl : IFlipkartPaymentSettlementFieldMappingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and read by every method. Each method opens a new connection
        /// from it, so the methods share only the database file, never a connection object.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Builds
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\FlipkartPaymentSettlementFieldMapping.db
        /// and creates any missing folders, so each companyId gets its own database file. No
        /// database work happens here; SQLite creates the file on the first Open because the
        /// connection string sets FailIfMissing=false.
        /// </summary>
        public FlipkartPaymentSettlementFieldMappingDl(Guid companyId)
        {
            var applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            var companyIdFolderPath = Path.Combine(applicationDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyIdFolderPath))
            {
                Directory.CreateDirectory(companyIdFolderPath);
            }

            var sqlitePath = Path.Combine(companyIdFolderPath, "FlipkartPaymentSettlementFieldMapping.db");
            // Pooling=false means disposing a connection closes the file handle instead of parking
            // it in a pool. Version=3 selects the SQLite 3 format.
            localDbConnectionString = String.Format("Data Source=\"" + sqlitePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        public void AddFlipkartPaymentSettlementFieldMapping(List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // The table has no key or unique constraint, so adding the same pair twice
                        // stores two rows.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartPaymentSettlementFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        // A null list leaves the table created and inserts nothing, and an empty
                        // list has the same result.
                        if (flipkartPaymentSettlementFieldMappings != null)
                        {
                            // The command is reused for each row, and its Parameters collection
                            // is cleared at the start of each.
                            foreach (var flipkartSettlementMapping in flipkartPaymentSettlementFieldMappings)
                            {
                                // No transaction wraps the loop, so each insert commits on its
                                // own. For example, if the third of five rows fails, rows one and
                                // two stay stored and the exception goes to the catch below.
                                sqliteCommand.CommandText = "INSERT INTO FlipkartPaymentSettlementFieldMapping(PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @FlipkartColumnName, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();

                                var sqliteParamPririRaColumnName = sqliteCommand.CreateParameter();
                                sqliteParamPririRaColumnName.ParameterName = "@PririRaColumnName";
                                sqliteParamPririRaColumnName.Value = flipkartSettlementMapping.PririRaColumnName;
                                sqliteCommand.Parameters.Add(sqliteParamPririRaColumnName);

                                var sqliteParamFlipkartColumnName = sqliteCommand.CreateParameter();
                                sqliteParamFlipkartColumnName.ParameterName = "@FlipkartColumnName";
                                sqliteParamFlipkartColumnName.Value = flipkartSettlementMapping.FlipkartColumnName;
                                sqliteCommand.Parameters.Add(sqliteParamFlipkartColumnName);

                                var sqliteParamCreatedBy = sqliteCommand.CreateParameter();
                                sqliteParamCreatedBy.ParameterName = "@CreatedBy";
                                sqliteParamCreatedBy.Value = userName;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedBy);

                                var sqliteParamCreatedDate = sqliteCommand.CreateParameter();
                                sqliteParamCreatedDate.ParameterName = "@CreatedDate";
                                // Taken per row, so rows written by one call can carry slightly
                                // different times.
                                sqliteParamCreatedDate.Value = DateTime.Now;
                                sqliteCommand.Parameters.Add(sqliteParamCreatedDate);

                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Flipkart field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The bare throw rethrows the original exception with its stack trace after it has
                // been logged.
                throw;
            }
        }

        public void DeleteFlipkartPaymentSettlementFieldMappings()
        {
            try
            {
                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Creating the table first stops the DELETE from failing with a
                        // missing-table error on a database that has never been written.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartPaymentSettlementFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        // There is no WHERE clause, so every mapping row for this company is
                        // removed.
                        sqliteCommand.CommandText = "DELETE FROM FlipkartPaymentSettlementFieldMapping";
                        sqliteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentSettlementFieldMappings()
        {
            try
            {
                // Returned unchanged when the table has no rows, so callers get an empty list,
                // never null.
                var flipkartSettlementMappingList = new List<FlipkartPaymentSettlementFieldMapping>();

                using (var sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartPaymentSettlementFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        // There is no ORDER BY, so row order is whatever SQLite returns rather
                        // than a defined sort.
                        sqliteCommand.CommandText = "SELECT PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate FROM FlipkartPaymentSettlementFieldMapping";
                        using (var sqliteDataReader = sqliteCommand.ExecuteReader())
                        {
                            if (sqliteDataReader.HasRows)
                            {
                                while (sqliteDataReader.Read())
                                {
                                    var flipkartSettlementMapping = new FlipkartPaymentSettlementFieldMapping();
                                    // A NULL column, for example from a null user name or a null
                                    // column name, is read as null.
                                    flipkartSettlementMapping.PririRaColumnName = sqliteDataReader.IsDBNull(0) ? null : sqliteDataReader.GetString(0);
                                    flipkartSettlementMapping.FlipkartColumnName = sqliteDataReader.IsDBNull(1) ? null : sqliteDataReader.GetString(1);
                                    flipkartSettlementMapping.CreatedBy = sqliteDataReader.IsDBNull(2) ? null : sqliteDataReader.GetString(2);
                                    DateTime CreatedDate;
                                    // If the stored text does not parse as a date, TryParse sets
                                    // CreatedDate to DateTime.MinValue and the row is still
                                    // returned without an error.
                                    DateTime.TryParse(sqliteDataReader.GetString(3), out CreatedDate);
                                    flipkartSettlementMapping.CreatedDate = CreatedDate;

                                    flipkartSettlementMappingList.Add(flipkartSettlementMapping);
                                }
                            }
                        }
                    }
                }
                return flipkartSettlementMappingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
