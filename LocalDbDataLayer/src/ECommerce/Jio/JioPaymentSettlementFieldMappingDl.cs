/*
 * Stores a list of column-name pairs in a per-company SQLite file, and can read the whole list
 * back or clear it. The constructor only works out the file location and the connection string.
 * Each public method opens its own short-lived connection and creates the table if it is missing,
 * so the methods can be called in any order, and any of them can be the first call on a brand-new
 * file. Every failure is logged with full exception detail and then rethrown to the caller.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    /// <summary>
    /// Holds no open connection between calls, only the connection string, so one instance can
    /// serve any number of calls for its company.
    /// </summary>
    public class JioPaymentSettlementFieldMappingDl : IJioPaymentSettlementFieldMappingDl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The local database connection string
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="JioPaymentSettlementFieldMappingDl"/> class.
        /// </summary>
        public JioPaymentSettlementFieldMappingDl(Guid companyId)
        {
            // The roaming application-data folder of the current Windows user is the root under
            // which every company's database folder is created.
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // Each company Guid gets its own subfolder, so two companies never share a database
            // file; Guid.ToString() gives the 36-character hyphenated form, for example
            // 3f2504e0-4f89-11d3-9a0c-0305e82c3301.
            string localDbFolder = Path.Combine(appDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(localDbFolder))
            {
                Directory.CreateDirectory(localDbFolder);
            }

            var localDbPath = Path.Combine(localDbFolder, "JioPaymentSettlementFieldMapping.db");
            // Pooling=false makes each Dispose really close the file, FailIfMissing=false lets
            // Open create the .db file on first use, and the quotes keep a profile path with
            // spaces in one piece.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Adds the jio payment settlement field mapping.
        /// </summary>
        /// <param name="jioPaymentSettlementFieldMappings">The jio payment settlement field mapping.</param>
        /// <param name="userName">Name of the user.</param>
        /// <exception cref="Exception"></exception>
        public void AddJioPaymentSettlementFieldMapping(List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings, string userName)
        {
            // Every row is inserted on one connection but outside any explicit transaction, so
            // each INSERT commits on its own; if the third of five rows fails, the first two stay
            // stored and the exception still reaches the caller.
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // The table has no key or unique constraint, so adding the same pair twice
                        // stores two rows; to replace the whole set, call
                        // DeleteJioPaymentSettlementFieldMappings first.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioPaymentSettlementFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null or empty list still creates the table but inserts nothing.
                        if (jioPaymentSettlementFieldMappings != null)
                        {
                            foreach (var mapping in jioPaymentSettlementFieldMappings)
                            {
                                // The command text is set again for every row because the reused
                                // command still holds the CREATE TABLE text before the first row.
                                cmd.CommandText = @"INSERT INTO JioPaymentSettlementFieldMapping(PririRaColumnName, JioColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JioColumnName, @CreatedBy, @CreatedDate)";
                                // Without clearing, each row would append a second set of
                                // parameters with the same names to the ones left from the
                                // previous row.
                                cmd.Parameters.Clear();

                                SQLiteParameter sqlParameter_1 = cmd.CreateParameter();
                                sqlParameter_1.ParameterName = "@PririRaColumnName";
                                sqlParameter_1.Value = mapping.PririRaColumnName;
                                cmd.Parameters.Add(sqlParameter_1);

                                SQLiteParameter sqlParameter_2 = cmd.CreateParameter();
                                sqlParameter_2.ParameterName = "@JioColumnName";
                                sqlParameter_2.Value = mapping.JioColumnName;
                                cmd.Parameters.Add(sqlParameter_2);

                                SQLiteParameter sqlParameter_3 = cmd.CreateParameter();
                                sqlParameter_3.ParameterName = "@CreatedBy";
                                sqlParameter_3.Value = userName;
                                cmd.Parameters.Add(sqlParameter_3);

                                SQLiteParameter sqlParameter_4 = cmd.CreateParameter();
                                sqlParameter_4.ParameterName = "@CreatedDate";
                                // The timestamp is local time and is taken per row, so rows from
                                // one call can differ slightly.
                                sqlParameter_4.Value = DateTime.Now;
                                cmd.Parameters.Add(sqlParameter_4);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Jio field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Deletes the jio payment settlement field mappings.
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void DeleteJioPaymentSettlementFieldMappings()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        // Creating the table first lets a delete on a brand-new file succeed
                        // instead of failing with a missing-table error.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioPaymentSettlementFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // With no WHERE clause, every mapping for this company is removed, while
                        // the table itself stays.
                        cmd.CommandText = @"DELETE FROM JioPaymentSettlementFieldMapping";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Jio field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the jio payment settlement field mappings.
        /// </summary>
        /// <returns>List<JioPaymentSettlementFieldMapping></returns>
        /// <exception cref="Exception"></exception>
        public List<JioPaymentSettlementFieldMapping> GetJioPaymentSettlementFieldMappings()
        {
            try
            {
                List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings = new List<JioPaymentSettlementFieldMapping>();

                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioPaymentSettlementFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // With no ORDER BY, rows come back in whatever order SQLite returns them.
                        cmd.CommandText = @"SELECT PririRaColumnName, JioColumnName, CreatedBy, CreatedDate FROM JioPaymentSettlementFieldMapping";

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {

                            // When the table is empty, the list created above is returned empty,
                            // never null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    JioPaymentSettlementFieldMapping mapping = new JioPaymentSettlementFieldMapping();
                                    // SQL NULL text values become null strings on the entity.
                                    mapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    mapping.JioColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    mapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // The date is read as text and parsed; a value TryParse cannot
                                    // read leaves createdDate at DateTime.MinValue, and the row is
                                    // still added.
                                    DateTime.TryParse(reader.GetString(3), out var createdDate);
                                    mapping.CreatedDate = createdDate;
                                    jioPaymentSettlementFieldMappings.Add(mapping);
                                }
                            }
                        }
                    }
                }
                return jioPaymentSettlementFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Jio field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
