/*
 * Saves and returns a per-company list of column-name pairs, each linking a PririRaColumnName to
 * an AmazonColumnName, in a SQLite file of its own. The constructor only builds the folder and the
 * connection string. Each public method opens its own unpooled connection and creates the table if
 * it is absent before it inserts, deletes or selects, so the methods work in any order on a
 * brand-new file. Adding appends rows and never replaces them, so replacing a saved set means
 * deleting first and then adding. Each failure is logged with its detail and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data.SQLite;
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Amazon;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    public class AmazonB2CSalesReturnFieldMappingDl : IAmazonB2CSalesReturnFieldMappingDl
    {
        /// <summary>
        /// Logger named after the declaring class, which GetCurrentMethod resolves to from inside
        /// this field initializer.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor; every method opens a fresh connection from it rather than
        /// holding one open.
        /// </summary>
        String localDbConnectionString = String.Empty;

        /// <summary>
        /// Works only on the file system. The database file appears on the first Open, because
        /// FailIfMissing=false lets SQLite create a missing file.
        /// </summary>
        public AmazonB2CSalesReturnFieldMappingDl(Guid companyId)
        {
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // The shared Tally folder under the user's application-data folder is ensured before
            // the company subfolder inside it.
            if (!Directory.Exists(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // Each company gets its own subfolder named by the Guid's default hyphenated text, so
            // different companyId values never share a database file.
            var companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            var localDbPath = Path.Combine(companyFolderPath, "AmazonSalesReturnFieldMappingB2C.db");
            // The path is wrapped in double quotes so a path with spaces stays one value.
            // Pooling=false releases the file when each connection is disposed, and
            // BinaryGUID=False keeps GUID values as text.
            localDbConnectionString = String.Format("Data Source=\"" + localDbPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, each stamped with userName and the local time. Existing
        /// rows are left in place, so calling this twice with the same list stores each pair twice.
        /// </summary>
        public void AddAmazonB2CSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region creating amazonB2CSalesReturnFieldMapping table

                        // The same CREATE runs in every method so that none depends on another
                        // having run first.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS AmazonB2CSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        #endregion

                        #region Amazon field mapping

                        // A null or empty list writes nothing, but the table has still been
                        // created above.
                        if (amazonSalesReturnFieldMappings != null)
                        {
                            foreach (AmazonFieldMapping fieldMap in amazonSalesReturnFieldMappings)
                            {
                                // Each INSERT commits on its own with no surrounding transaction,
                                // so if a later row fails the earlier rows stay saved.
                                command.CommandText = @"INSERT INTO AmazonB2CSalesReturnFieldMapping(PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @AmazonColumnName, @CreatedBy, @CreatedDate)";
                                // The one command object is reused for every row, so the previous
                                // row's four parameters must be removed before new ones are added.
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@PririRaColumnName";
                                parameter.Value = fieldMap.PririRaColumnName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@AmazonColumnName";
                                parameter.Value = fieldMap.AmazonColumnName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedBy";
                                parameter.Value = userName;
                                command.Parameters.Add(parameter);
                                parameter = command.CreateParameter();
                                parameter.ParameterName = "@CreatedDate";
                                // Local time, not UTC, is stored; the read method parses it back
                                // from text with DateTime.TryParse.
                                parameter.Value = DateTime.Now;
                                command.Parameters.Add(parameter);
                                command.ExecuteNonQuery();
                            }
                        }

                        #endregion
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while adding amazonSalesReturn field mapping B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the same exception with its stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Empties the mapping table for this company but keeps the table. Creating it first lets a
        /// delete on a fresh file succeed instead of failing on a missing table.
        /// </summary>
        public void DeleteAmazonB2CSalesReturnFieldMappings()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region creating amazonB2CSalesReturnFieldMapping table

                        command.CommandText = @"CREATE TABLE IF NOT EXISTS AmazonB2CSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        #endregion

                        #region Amazon field mapping

                        command.CommandText = @"DELETE FROM AmazonB2CSalesReturnFieldMapping";
                        command.ExecuteNonQuery();

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting amazonSalesReturn field mapping B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all rows in whatever order SQLite yields them, since there is no ORDER BY. An
        /// empty table gives an empty list, never null.
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2CSalesReturnFieldMappings()
        {
            try
            {
                List<AmazonFieldMapping> SOFieldMapping = new List<AmazonFieldMapping>();
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        #region creating amazonB2CSalesReturnFieldMapping table

                        command.CommandText = @"CREATE TABLE IF NOT EXISTS AmazonB2CSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        #endregion

                        #region Amazon field mapping

                        // The reader indexes below, 0 to 3, follow this column order, so changing
                        // the SELECT means changing them too.
                        command.CommandText = @"SELECT PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate FROM AmazonB2CSalesReturnFieldMapping";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonFieldMapping fieldMap = new AmazonFieldMapping();
                                    // A NULL in these columns is read as null.
                                    fieldMap.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    fieldMap.AmazonColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    fieldMap.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    DateTime createdDate;
                                    // CreatedDate is read as text and parsed. A value that does
                                    // not parse leaves createdDate at DateTime.MinValue instead of
                                    // failing the whole read.
                                    DateTime.TryParse(reader.GetString(3), out createdDate);
                                    fieldMap.CreatedDate = createdDate;
                                    SOFieldMapping.Add(fieldMap);
                                }
                            }
                        }

                        #endregion
                    }
                }

                return SOFieldMapping;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazonSalesReturn field mapping B2C. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
