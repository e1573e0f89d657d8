/*
 * Saves, deletes and loads one company's B2C column mapping, each row pairing two column names, in
 * its own local SQLite file. The constructor fixes the file path from the company id. Each method
 * opens a new connection and runs the same CREATE TABLE IF NOT EXISTS, so the table exists on a
 * fresh file, then does its one job. Adding only appends, so replacing a mapping takes the delete
 * method first. Loading returns rows as stored: text plus a parsed created date.
 */
using BusinessEntity.ECommerce.Flipkart;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// One instance is bound to one company's mapping file for its lifetime.
    /// </summary>
    public class FlipkartB2CFieldMappingDl : IFlipkartB2CFieldMappingDl
    {
        #region Variables

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only in the constructor and used to open a fresh connection per call.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Uses the same per-company folder as the B2B settings class but a separate file, so
        /// mappings and settings live in different databases.
        /// </summary>
        public FlipkartB2CFieldMappingDl(Guid companyId)
        {
            var commonApplicationDataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally"));
            }

            string appDataFolderPath = Path.Combine(commonApplicationDataFilePath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(appDataFolderPath))
            {
                Directory.CreateDirectory(appDataFolderPath);
            }

            var filePath = Path.Combine(appDataFolderPath, "FlipkartFieldMappingB2C.db");
            // Same options as the settings store: the file is created on first Open, connections
            // are not pooled, and GUIDs are stored as text.
            localDbConnectionString = string.Format($"Data Source=\"{filePath}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method will insert Flipkart b2c Field Mapping
        /// </summary>
        /// <param name="flipkartFieldMappings"></param>
        /// <param name="userName"></param>
        public void AddFlipkartB2CFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, String userName)
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // This DDL is repeated in all three methods; if the schema changes, every
                        // copy must change together, because whichever method runs first on a new
                        // file decides the table's columns.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // A null or empty list writes no rows, but the table is still created.
                        if (flipkartFieldMappings != null)
                        {
                            foreach (var flipkartFieldMapping in flipkartFieldMappings)
                            {
                                // The command object is reused; clearing its parameters per row
                                // stops earlier rows' parameters from piling up on it.
                                command.CommandText = @"INSERT INTO FlipkartB2CFieldMapping(PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @FlipkartColumnName, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();

                                var pririRaColumnNameParameter = command.CreateParameter();
                                pririRaColumnNameParameter.ParameterName = "@PririRaColumnName";
                                pririRaColumnNameParameter.Value = flipkartFieldMapping.PririRaColumnName;
                                command.Parameters.Add(pririRaColumnNameParameter);

                                var flipkartColumnNameParameter = command.CreateParameter();
                                flipkartColumnNameParameter.ParameterName = "@FlipkartColumnName";
                                flipkartColumnNameParameter.Value = flipkartFieldMapping.FlipkartColumnName;
                                command.Parameters.Add(flipkartColumnNameParameter);

                                var createdByParameter = command.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // Every row from this call gets the same CreatedBy and its own
                                // local DateTime.Now.
                                createdByParameter.Value = userName;
                                command.Parameters.Add(createdByParameter);

                                var createdDateParameter = command.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                createdDateParameter.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParameter);

                                // No transaction wraps the loop, so rows commit one at a time; a
                                // failure keeps the rows already written and stops the rest.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so the caller still gets the original exception.
                _logger.Error($"Exception while adding flipkart field mapping B2C. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will delete Flipkart b2c Field Mapping
        /// </summary>
        public void DeleteFlipkartB2CFieldMappings()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Created first so the DELETE does not fail on a new file.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // Removes every mapping row for this company regardless of who created it.
                        command.CommandText = @"DELETE FROM FlipkartB2CFieldMapping";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting flipkart field mapping B2C. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This method will get Flipkart b2c Field Mapping
        /// </summary>
        /// <returns></returns>
        public List<FlipkartFieldMapping> GetFlipkartB2CFieldMappings()
        {
            try
            {
                // Empty, never null, when no mapping rows exist.
                var flipkartFieldMapping = new List<FlipkartFieldMapping>();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // Rows come back in the order SQLite returns them; the query has no ORDER
                        // BY.
                        command.CommandText = @"SELECT PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate FROM FlipkartB2CFieldMapping";
                        using (var dataReader = command.ExecuteReader())
                        {
                            if (dataReader.HasRows)
                            {
                                while (dataReader.Read())
                                {
                                    FlipkartFieldMapping fieldMapping = new FlipkartFieldMapping();
                                    // The ordinals follow the SELECT column order:
                                    // PririRaColumnName 0 through CreatedDate 3.
                                    fieldMapping.PririRaColumnName = dataReader.IsDBNull(0) ? null : dataReader.GetString(0);
                                    fieldMapping.FlipkartColumnName = dataReader.IsDBNull(1) ? null : dataReader.GetString(1);
                                    fieldMapping.CreatedBy = dataReader.IsDBNull(2) ? null : dataReader.GetString(2);

                                    DateTime createdDate;
                                    // When the stored text is not a date TryParse can read,
                                    // CreatedDate becomes DateTime.MinValue and the row is still
                                    // added.
                                    DateTime.TryParse(dataReader.GetString(3), out createdDate);
                                    fieldMapping.CreatedDate = createdDate;

                                    flipkartFieldMapping.Add(fieldMapping);
                                }
                            }
                        }
                    }
                }

                // Returned only after the reader and connection are disposed; on error the
                // exception is logged and rethrown instead.
                return flipkartFieldMapping;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting flipkart field mapping B2C. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}
