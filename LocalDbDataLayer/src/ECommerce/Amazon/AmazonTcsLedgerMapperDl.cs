/*
 * Stores one company's Amazon TCS ledger name/value pairs in a SQLite file,
 * AmazonTcsLedgerMapping.db, inside the per-company folder used by the field-mapping stores. The
 * constructor builds the connection string. Add, Delete and Get each open their own connection,
 * create the table if missing and run one kind of statement, so they may be called in any order.
 * Add appends without removing or de-duplicating earlier rows, so the stored set is replaced by
 * calling Delete and then Add.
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
    public class AmazonTcsLedgerMapperDl : IAmazonTcsLedgerMapperDl
    {
        #region  private member


        /// <summary>
        /// The logger is named after this class through reflection on the declaring type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned once in the constructor; every method opens a fresh connection from it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region public methods

        /// <summary>
        /// For example, a company GUID resolves to
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;guid&gt;\AmazonTcsLedgerMapping.db. The
        /// folders are created now, and the file itself on the first Open since FailIfMissing is
        /// false.
        /// </summary>
        public AmazonTcsLedgerMapperDl(Guid companyId)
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

            string databaseName = Path.Combine(tallyFolder, "AmazonTcsLedgerMapping.db");
            // The quotes around the path keep spaces from breaking the string. With pooling off,
            // each disposed connection closes the file, and BinaryGUID=False keeps GUIDs in text
            // form.
            localDbConnectionString = $"Data Source=\"{databaseName}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Creates AmazonTcsLedgerMapping table if needed and adds the mappings
        /// </summary>
        /// <param name="amazonTcsMappings"></param>
        /// <param name="userName"></param>
        public void AddAmazonTcsLedgerMapper(List<AmazonTcsMapping> amazonTcsMappings, string userName)
        {
            try
            {
                // Each pair is inserted by its own auto-committed statement with no surrounding
                // transaction. If one insert throws, earlier pairs remain stored and the exception
                // is logged and rethrown.
                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (var localDbCommand = localDbConnection.CreateCommand())
                    {
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonTcsLedgerMapping(AmazonTcsLedgerName TEXT, AmazonTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Makes the first Add on a new file work; on an existing table it does
                        // nothing.
                        localDbCommand.ExecuteNonQuery();

                        // With a null or empty list, only the table creation happens.
                        if (amazonTcsMappings != null)
                        {
                            foreach (var mapping in amazonTcsMappings)
                            {
                                // The one command is reused, holding the CREATE text on the first
                                // pass. Resetting the text and clearing the parameters per pair
                                // binds only that pair's values.
                                localDbCommand.CommandText = "INSERT INTO AmazonTcsLedgerMapping(AmazonTcsLedgerName, AmazonTcsLedgerValue, CreatedBy, CreatedDate) VALUES(@AmazonTcsLedgerName, @AmazonTcsLedgerValue, @CreatedBy, @CreatedDate)";
                                localDbCommand.Parameters.Clear();
                                SQLiteParameter param = localDbCommand.CreateParameter();
                                param.ParameterName = "@AmazonTcsLedgerName";
                                param.Value = mapping.AmazonTcsLedgerName;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@AmazonTcsLedgerValue";
                                param.Value = mapping.AmazonTcsLedgerValue;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                // Every pair from one call is stamped with the same user name.
                                param.Value = userName;
                                localDbCommand.Parameters.Add(param);

                                param = localDbCommand.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                // Local time at each insert, so pairs from one call can carry
                                // slightly different dates.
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
                // Logs the detail, then the bare throw rethrows the same exception with its
                // original stack trace.
                _logger.Error($"Exception while adding Amazon Tcs mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes all records of AmazonTcsLedgerMapping table. 
        /// </summary>
        public void DeleteAmazonTcsLedgerMapper()
        {
            try
            {
                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (var localDbCommand = localDbConnection.CreateCommand())
                    {
                        // Creating the table first lets Delete succeed on a new file without
                        // error.
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonTcsLedgerMapping(AmazonTcsLedgerName TEXT, AmazonTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCommand.ExecuteNonQuery();

                        // No WHERE clause, so all TCS ledger pairs for this company are removed.
                        localDbCommand.CommandText = "DELETE FROM AmazonTcsLedgerMapping";
                        localDbCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Amazon Tcs mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gets Amazon Tcs ledger mapper
        /// </summary>
        /// <returns></returns>
        public List<AmazonTcsMapping> GetAmazonTcsLedgerMapper()
        {
            try
            {
                // Starts empty, so an empty table returns an empty list, never null.
                List<AmazonTcsMapping> amazonFieldMappings = new List<AmazonTcsMapping>();
                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();
                    using (var localDbCommand = localDbConnection.CreateCommand())
                    {
                        localDbCommand.CommandText = "CREATE TABLE IF NOT EXISTS AmazonTcsLedgerMapping(AmazonTcsLedgerName TEXT, AmazonTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCommand.ExecuteNonQuery();

                        // No ORDER BY is given, so pairs come back in SQLite's scan order.
                        localDbCommand.CommandText = "SELECT AmazonTcsLedgerName, AmazonTcsLedgerValue, CreatedBy, CreatedDate FROM AmazonTcsLedgerMapping";
                        using (var localDbReader = localDbCommand.ExecuteReader())
                        {
                            if (localDbReader.HasRows)
                            {
                                while (localDbReader.Read())
                                {
                                    // Unlike the name and CreatedBy columns, which map NULL to
                                    // null, a NULL ledger value becomes string.Empty.
                                    AmazonTcsMapping amazonTcsMapping = new AmazonTcsMapping
                                    {
                                        AmazonTcsLedgerName = localDbReader.IsDBNull(0) ? null : localDbReader.GetString(0),
                                        AmazonTcsLedgerValue = localDbReader.IsDBNull(1) ? string.Empty : localDbReader.GetString(1),
                                        CreatedBy = localDbReader.IsDBNull(2) ? null : localDbReader.GetString(2),
                                    };
                                    // Unparseable date text leaves createdDate at
                                    // DateTime.MinValue, and the pair is still returned.
                                    DateTime.TryParse(localDbReader.GetString(3), out DateTime createdDate);
                                    amazonTcsMapping.CreatedDate = createdDate;
                                    amazonFieldMappings.Add(amazonTcsMapping);
                                }
                            }
                        }
                    }
                }

                return amazonFieldMappings;
            }
            catch (Exception ex)
            {
                // Logs the detail and rethrows, so the caller still receives the failure.
                _logger.Error($"Exception while getting Amazon Tcs ledger mapper. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion
    }
}
