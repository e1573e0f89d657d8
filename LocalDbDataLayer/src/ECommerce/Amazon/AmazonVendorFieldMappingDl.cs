/*
 * Keeps one company's vendor report field mappings in a SQLite file in the per-company folder
 * under the user's application data folder. The constructor only works out the file path and
 * connection string. Each method opens its own connection and runs CREATE TABLE IF NOT EXISTS on
 * it before its real statement, so the methods can be called in any order on a brand-new file.
 * Adds append rows, delete empties the table, and reads return every row with CreatedDate parsed
 * back from text. Failures are logged and rethrown.
 */
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    /// <summary>
    /// Keeps one company's vendor report column mappings, each pairing an PririRa column name
    /// with a marketplace column name, in its own SQLite file.
    /// </summary>
    public class AmazonVendorFieldMappingDl : IAmazonVendorFieldMappingDl
    {
        /// <summary>
        /// The logger is named after the declaring type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor; every method builds a fresh connection from it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Creates the company folder if it is missing, because SQLite will create the database
        /// file on Open but not its folders.
        /// </summary>
        public AmazonVendorFieldMappingDl(Guid companyId)
        {
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally"));
            }

            string localDbCompanyFolder = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(localDbCompanyFolder))
            {
                Directory.CreateDirectory(localDbCompanyFolder);
            }

            // The mappings get their own file inside the same company folder.
            string localDbFilePath = Path.Combine(localDbCompanyFolder, "AmazonFieldMappingVendor.db");

            // Pooling=false closes the file on each Dispose; FailIfMissing=false lets the first
            // Open create it.
            localDbConnectionString =
                string.Format("Data Source=\"" + localDbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, stamping each with userName and its own DateTime.Now. A
        /// null or empty list only ensures that the table exists. Existing rows are kept, so a
        /// replace takes a delete first.
        /// </summary>
        public void AddAmazonVendorFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // The table is created on the same connection just before the inserts that
                        // need it. It has no key, so repeated adds keep duplicate pairs.
                        sqlite_cmd.CommandText =
                            "CREATE TABLE IF NOT EXISTS AmazonVendorFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        sqlite_cmd.ExecuteNonQuery();

                        // A null list is treated as empty instead of failing in the foreach.
                        if (amazonFieldMappings != null)
                        {
                            foreach (AmazonFieldMapping amazonfieldMapping in amazonFieldMappings)
                            {
                                sqlite_cmd.CommandText =
                                    "INSERT INTO AmazonVendorFieldMapping(PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @AmazonColumnName, @CreatedBy, @CreatedDate)";

                                // accountIdParameter carries the PririRa column name and
                                // statusParameter the marketplace column name.
                                SQLiteParameter accountIdParameter = sqlite_cmd.CreateParameter();
                                accountIdParameter.ParameterName = "@PririRaColumnName";
                                accountIdParameter.Value = amazonfieldMapping.PririRaColumnName;
                                sqlite_cmd.Parameters.Add(accountIdParameter);

                                SQLiteParameter statusParameter = sqlite_cmd.CreateParameter();
                                statusParameter.ParameterName = "@AmazonColumnName";
                                statusParameter.Value = amazonfieldMapping.AmazonColumnName;
                                sqlite_cmd.Parameters.Add(statusParameter);

                                SQLiteParameter createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = sqlite_cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                createdDateParameter.Value = DateTime.Now;
                                sqlite_cmd.Parameters.Add(createdDateParameter);

                                // With no transaction, each mapping is committed as it is
                                // inserted; an exception stops the loop and keeps the earlier
                                // rows.
                                sqlite_cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding amazon field mapping Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes every mapping. The table is ensured first so the DELETE can't fail on a new
        /// file.
        /// </summary>
        public void DeleteAmazonVendorFieldMappings()
        {
            try
            {
                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        sqlite_cmd.CommandText =
                            "CREATE TABLE IF NOT EXISTS AmazonVendorFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        sqlite_cmd.ExecuteNonQuery();

                        sqlite_cmd.CommandText =
                            "DELETE FROM AmazonVendorFieldMapping";

                        sqlite_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazon field mapping Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all stored mappings as a new list in SQLite's scan order; an empty or newly
        /// created table gives an empty list.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonVendorFieldMappings()
        {
            try
            {
                List<AmazonFieldMapping> amazonFieldMappings = new List<AmazonFieldMapping>();

                using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();

                    using (SQLiteCommand sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        sqlite_cmd.CommandText =
                            "CREATE TABLE IF NOT EXISTS AmazonVendorFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";

                        sqlite_cmd.ExecuteNonQuery();

                        sqlite_cmd.CommandText =
                            "SELECT PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate FROM AmazonVendorFieldMapping";

                        using (SQLiteDataReader reader = sqlite_cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonFieldMapping AmazonFieldMapping = new AmazonFieldMapping();

                                    // Reads by ordinal match the SELECT order. A NULL in a text
                                    // column is read as null.
                                    AmazonFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    AmazonFieldMapping.AmazonColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    AmazonFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);

                                    DateTime createdDate;
                                    // An unparsable date leaves CreatedDate at DateTime.MinValue;
                                    // parsing uses the current culture.
                                    DateTime.TryParse(reader.GetString(3), out createdDate);
                                    AmazonFieldMapping.CreatedDate = createdDate;

                                    amazonFieldMappings.Add(AmazonFieldMapping);
                                }
                            }
                        }
                    }
                }

                return amazonFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon field mapping Vendor. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
