/*
 * Keeps a per-company list of column-name pairs, each linking a PririRaColumnName to an
 * AmazonColumnName, in its own SQLite database under the roaming application-data folder. The
 * constructor only works out the database path and builds the connection string. Each public
 * method then opens its own short-lived connection and runs CREATE TABLE IF NOT EXISTS, so it
 * works on a brand-new database, before doing its one job. Adding only appends rows and deleting
 * empties the whole table, so replacing the stored list means deleting before adding. Each method
 * logs a failure and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using BusinessEntity.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonPaymentSettlementFieldMappingDl : IAmazonPaymentSettlementFieldMappingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and read by each method; every call opens a fresh connection
        /// from it rather than sharing one.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Creates the Tally folder and then a folder named after companyId, so each company gets a
        /// separate database; the Directory.Exists checks make repeat construction harmless. The
        /// database ends up at
        /// PririRaApp\LocalDb\Tally\&lt;companyId&gt;\AmazonPaymentSettlementFieldMapping.db under
        /// application data.
        /// </summary>
        public AmazonPaymentSettlementFieldMappingDl(Guid companyId)
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appData, "PririRaApp", "LocalDb", "Tally"));
            }
            var companyPath = Path.Combine(appData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyPath))
            {
                Directory.CreateDirectory(companyPath);
            }

            var path = Path.Combine(companyPath, "AmazonPaymentSettlementFieldMapping.db");
            // The path is quoted so spaces in the profile folder stay part of the value.
            // FailIfMissing=false lets SQLite create the database on the first Open, and
            // BinaryGUID=False stores GUIDs as text.
            localDbConnectionString = string.Format("Data Source=\"" + path + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, each stamped with userName and the local time of its own
        /// insert. Existing rows are kept and the table has no key, so adding the same list twice
        /// stores every pair twice. A null list still creates the table and inserts nothing.
        /// </summary>
        public void AddAmazonPaymentSettlementFieldMapping(List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        // Any of the three methods may be the first to touch a new database, so
                        // each one ensures the table exists.
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonPaymentSettlementFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();

                        if (amazonPaymentSettlementFieldMappings != null)
                        {
                            foreach (AmazonPaymentSettlementFieldMapping filedMapping in amazonPaymentSettlementFieldMappings)
                            {
                                // One command object is reused for every row; clearing the
                                // parameters first keeps the previous row's values from piling up
                                // beside the new ones.
                                sqlCommand.CommandText = "INSERT INTO AmazonPaymentSettlementFieldMapping(PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @AmazonColumnName, @CreatedBy, @CreatedDate)";
                                sqlCommand.Parameters.Clear();
                                var paramPririRaColumnName = sqlCommand.CreateParameter();
                                paramPririRaColumnName.ParameterName = "@PririRaColumnName";
                                paramPririRaColumnName.Value = filedMapping.PririRaColumnName;
                                sqlCommand.Parameters.Add(paramPririRaColumnName);

                                var paramAmazonColumnName = sqlCommand.CreateParameter();
                                paramAmazonColumnName.ParameterName = "@AmazonColumnName";
                                paramAmazonColumnName.Value = filedMapping.AmazonColumnName;
                                sqlCommand.Parameters.Add(paramAmazonColumnName);

                                var paramCreatedBy = sqlCommand.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;
                                sqlCommand.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = sqlCommand.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                paramCreatedDate.Value = DateTime.Now;
                                sqlCommand.Parameters.Add(paramCreatedDate);

                                // No transaction wraps the loop, so each insert commits alone; if
                                // one row fails, the rows before it stay and the exception goes to
                                // the catch below.
                                sqlCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Amazon field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes every stored mapping for this company. Creating the table first keeps the DELETE
        /// from failing on a database that has never been written.
        /// </summary>
        public void DeleteAmazonPaymentSettlementFieldMappings()
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonPaymentSettlementFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();

                        sqlCommand.CommandText = "DELETE FROM AmazonPaymentSettlementFieldMapping";
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Amazon field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all stored pairs as new objects, or an empty list when the table is empty or was
        /// just created. The query has no ORDER BY, so SQLite guarantees no row order.
        /// </summary>
        public List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentSettlementFieldMappings()
        {
            try
            {
                List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings = new List<AmazonPaymentSettlementFieldMapping>();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();

                    using (SQLiteCommand sqlCommand = sqliteConnection.CreateCommand())
                    {
                        sqlCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonPaymentSettlementFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlCommand.ExecuteNonQuery();

                        sqlCommand.CommandText = "SELECT PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate FROM AmazonPaymentSettlementFieldMapping";
                        using (SQLiteDataReader sqlDataReader = sqlCommand.ExecuteReader())
                        {
                            if (sqlDataReader.HasRows)
                            {
                                while (sqlDataReader.Read())
                                {
                                    AmazonPaymentSettlementFieldMapping fieldMapping = new AmazonPaymentSettlementFieldMapping();
                                    // A text column stored as null comes back as a null property,
                                    // not an empty string.
                                    fieldMapping.PririRaColumnName = sqlDataReader.IsDBNull(0) ? null : sqlDataReader.GetString(0);
                                    fieldMapping.AmazonColumnName = sqlDataReader.IsDBNull(1) ? null : sqlDataReader.GetString(1);
                                    fieldMapping.CreatedBy = sqlDataReader.IsDBNull(2) ? null : sqlDataReader.GetString(2);
                                    // CreatedDate is read as text and parsed; if the text doesn't
                                    // parse, TryParse leaves createdDate at DateTime.MinValue
                                    // instead of throwing.
                                    DateTime.TryParse(sqlDataReader.GetString(3), out DateTime createdDate);
                                    fieldMapping.CreatedDate = createdDate;

                                    amazonPaymentSettlementFieldMappings.Add(fieldMapping);
                                }
                            }
                        }
                    }
                }

                return amazonPaymentSettlementFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Amazon field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
