/*
 * Keeps one company's Amazon B2B column mappings in a SQLite file of their own, under the user's
 * roaming application-data folder in a subfolder named by the company GUID. The constructor only
 * builds the folder and the connection string. Each public method then opens a fresh connection,
 * creates the table if it is absent, runs its statement and disposes everything. Because every
 * method creates the table first, the three methods can be called in any order, even on a
 * brand-new file. Add appends rows without checking for duplicates, so replacing the stored set
 * takes Delete followed by Add.
 */
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonB2BFieldMappingDl : IAmazonB2BFieldMappingDl
    {
        #region  private member


        /// <summary>
        /// The logger is named after the declaring type found by reflection, so log lines carry
        /// this class's full name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and shared by every method; each call opens its own
        /// connection with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region public methods

        /// <summary>
        /// For example, a company GUID gives the file
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;guid in default hyphenated
        /// form&gt;\AmazonFieldMappingB2B.db. Only the folders are created here; SQLite creates the
        /// database file itself on the first Open because FailIfMissing is false.
        /// </summary>
        public AmazonB2BFieldMappingDl(Guid companyId)
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            string tallyFolder = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyFolder))
            {
                Directory.CreateDirectory(tallyFolder);
            }

            string databaseName = Path.Combine(tallyFolder, "AmazonFieldMappingB2B.db");
            // The path is quoted so that spaces in the profile folder do not break the value.
            // Pooling is off, so disposing a connection really closes the file, and
            // BinaryGUID=False keeps GUID values as text.
            localDbConnectionString = $"Data Source=\"{databaseName}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Create Amazon b2b field mapping
        /// </summary>
        /// <param name="amazonFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonB2BFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName)
        {
            try
            {
                // Each mapping is inserted by its own statement with no transaction, so every
                // INSERT commits alone. If one fails, the rows already written stay, and the
                // exception reaches the caller after logging.
                using (SQLiteConnection localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (SQLiteCommand localDbCommand = localDbConnection.CreateCommand())
                    {
                        //create AmazonB2BFieldMapping if it does not exist.
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Running this before the inserts lets the first Add on a new file
                        // succeed; on an existing table it does nothing.
                        localDbCommand.ExecuteNonQuery();

                        // A null or empty list still creates the table but adds no rows.
                        if (amazonFieldMappings != null)
                        {
                            foreach (var mapping in amazonFieldMappings)
                            {
                                // The same command object is reused, and on the first pass it
                                // still holds the CREATE text. So the INSERT text is set here and
                                // the parameters are cleared, letting each row bind only its own
                                // four values.
                                localDbCommand.CommandText = "INSERT INTO AmazonB2BFieldMapping(PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @AmazonColumnName, @CreatedBy, @CreatedDate)";
                                localDbCommand.Parameters.Clear();
                                SQLiteParameter param = localDbCommand.CreateParameter();
                                param.ParameterName = "@PririRaColumnName";
                                param.Value = mapping.PririRaColumnName;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@AmazonColumnName";
                                param.Value = mapping.AmazonColumnName;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                // Every row written by one call gets the same user name.
                                param.Value = userName;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                // Local time is taken at each row's insert, so the rows of one
                                // call can differ slightly in CreatedDate.
                                param.Value = DateTime.Now;
                                localDbCommand.Parameters.Add(param);
                                localDbCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception detail is logged, then the bare throw rethrows the same
                // exception with its stack trace intact.
                _logger.Error($"Exception while adding amazon field mapping b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes all records of AmazonB2BFieldMapping table
        /// </summary>
        public void DeleteAmazonB2BFieldMappings()
        {
            try
            {
                using (SQLiteConnection localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (SQLiteCommand localDbCommand = localDbConnection.CreateCommand())
                    {
                        // Creating the table first means Delete on a fresh file removes nothing
                        // instead of failing on a missing table.
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCommand.ExecuteNonQuery();

                        // There is no WHERE clause, so every mapping in this company's B2B file is
                        // removed.
                        localDbCommand.CommandText = "DELETE FROM AmazonB2BFieldMapping";
                        localDbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting amazon field mapping b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Amazon B2B fieldMapping
        /// </summary>
        /// <returns></returns>
        public List<AmazonFieldMapping> GetAmazonB2BFieldMappings()
        {
            try
            {
                // The list starts empty, so an empty table yields an empty list rather than null.
                List<AmazonFieldMapping> amazonFieldMappings = new List<AmazonFieldMapping>();
                using (SQLiteConnection localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (SQLiteCommand localDbCommand = localDbConnection.CreateCommand())
                    {
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCommand.ExecuteNonQuery();

                        // With no ORDER BY, rows come back in whatever order SQLite scans them.
                        localDbCommand.CommandText = "SELECT PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate FROM AmazonB2BFieldMapping";
                        using (var localDbReader = localDbCommand.ExecuteReader())
                        {
                            if (localDbReader.HasRows)
                            {
                                while (localDbReader.Read())
                                {
                                    // NULL text columns become null properties.
                                    AmazonFieldMapping amazonFieldMapping = new AmazonFieldMapping
                                    {
                                        PririRaColumnName = localDbReader.IsDBNull(0) ? null : localDbReader.GetString(0),
                                        AmazonColumnName = localDbReader.IsDBNull(1) ? null : localDbReader.GetString(1),
                                        CreatedBy = localDbReader.IsDBNull(2) ? null : localDbReader.GetString(2),
                                    };
                                    // If the stored text cannot be parsed, TryParse leaves
                                    // createdDate at DateTime.MinValue, and the row is still added
                                    // with that value.
                                    DateTime.TryParse(localDbReader.GetString(3), out DateTime createdDate);
                                    amazonFieldMapping.CreatedDate = createdDate;
                                    amazonFieldMappings.Add(amazonFieldMapping);
                                }
                            }
                        }
                    }
                }

                return amazonFieldMappings;
            }
            catch (Exception ex)
            {
                // The failure is logged with its detail and rethrown unchanged, so callers still
                // see the original exception.
                _logger.Error($"Exception while getting amazon field mapping b2b. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion
    }
}
