/*
 * Keeps one company's list of column-name pairs in a per-company SQLite file whose folders the
 * constructor creates. Each pair links a PririRaColumnName to a FlipkartColumnName. Every public
 * method opens its own short-lived connection and first runs CREATE TABLE IF NOT EXISTS, so the
 * methods can be called in any order on a new file. Adding only appends rows, so replacing the
 * stored set means calling DeleteFlipkartB2BFieldMappings and then adding. Reads turn each row
 * back into a FlipkartFieldMapping, and every failure is logged and then rethrown to the caller.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    public class FlipkartB2BFieldMappingDl : IFlipkartB2BFieldMappingDl
    {
        #region Local Variables

        /// <summary>
        /// Logger named after the declaring type; each method writes the exception detail here
        /// before rethrowing.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and used by every method to open a new connection.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion Local Variables

        #region Constructor

        /// <summary>
        /// The path depends on the company id, so each company gets its own folder and file, and a
        /// different Guid reads and writes a separate set of mappings.
        /// </summary>
        public FlipkartB2BFieldMappingDl(Guid companyId)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The folders must exist before the first Open, because SQLite creates a missing
            // database file but not missing folders.
            if (!Directory.Exists(Path.Combine(path, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(path, "PririRaApp", "LocalDb", "Tally"));
            }
            // The folder name is the Guid's default text form: 32 hex digits with hyphens.
            string folderPath = Path.Combine(path, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            string databaseName = "FlipkartFieldMappingB2B.db";
            string databaseFilePath = Path.Combine(folderPath, databaseName);

            // Pooling=false releases the file when each connection is disposed,
            // FailIfMissing=false lets Open create the file on first use, and BinaryGUID=False
            // stores any Guid as text. The quotes keep spaces in the application-data path inside
            // the value.
            localDbConnectionString = string.Format("Data Source=\"" + databaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Appends one row per mapping, stamped with userName and the current local time. A null
        /// list only ensures the table exists, and an empty list inserts nothing.
        /// </summary>
        public void AddFlipkartB2BFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The same schema text appears in all three methods. IF NOT EXISTS leaves
                        // an existing table untouched, so editing the column list only affects
                        // files where the table is not yet created.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2BFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        if (flipkartFieldMappings != null)
                        {
                            foreach (var item in flipkartFieldMappings)
                            {
                                // Parameters are cleared on each pass, so the previous row's four
                                // values are replaced rather than added to.
                                command.CommandText = "INSERT INTO FlipkartB2BFieldMapping(PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @FlipkartColumnName, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();
                                SQLiteParameter parameter = command.CreateParameter();
                                parameter.ParameterName = "@PririRaColumnName";
                                parameter.Value = item.PririRaColumnName;
                                command.Parameters.Add(parameter);

                                SQLiteParameter parameter1 = command.CreateParameter();
                                parameter1.ParameterName = "@FlipkartColumnName";
                                parameter1.Value = item.FlipkartColumnName;
                                command.Parameters.Add(parameter1);

                                SQLiteParameter parameter2 = command.CreateParameter();
                                parameter2.ParameterName = "@CreatedBy";
                                parameter2.Value = userName;
                                command.Parameters.Add(parameter2);

                                SQLiteParameter parameter3 = command.CreateParameter();
                                parameter3.ParameterName = "@CreatedDate";
                                // DateTime.Now is local time, so CreatedDate follows the machine's
                                // time zone.
                                parameter3.Value = DateTime.Now;
                                command.Parameters.Add(parameter3);

                                // Each insert runs outside any transaction and commits on its own,
                                // so an exception partway through leaves the earlier rows stored.
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, throw; rethrows the same exception with its original stack.
                _logger.Error("Exception while adding Flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes every mapping row but keeps the table; creating the table first stops the DELETE
        /// from failing on a new database file.
        /// </summary>
        public void DeleteFlipkartB2BFieldMappings()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2BFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM FlipkartB2BFieldMapping";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row in whatever order SQLite yields them, since the query has no
        /// ORDER BY. An empty table gives an empty list, never null.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2BFieldMappings()
        {
            try
            {
                List<FlipkartFieldMapping> FlipkartFieldMappings = new List<FlipkartFieldMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS FlipkartB2BFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        command.CommandText = "SELECT PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate FROM FlipkartB2BFieldMapping";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // HasRows is false on an empty table, so the loop is skipped and the
                            // new list is returned as is.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    FlipkartFieldMapping FlipkartFieldMapping = new FlipkartFieldMapping();
                                    // The column positions follow the SELECT list. A NULL in a
                                    // text column is read as null.
                                    FlipkartFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    FlipkartFieldMapping.FlipkartColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    FlipkartFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // If the stored text does not parse, TryParse leaves
                                    // createdDate as DateTime.MinValue and the row is still
                                    // returned.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    FlipkartFieldMapping.CreatedDate = createdDate;
                                    FlipkartFieldMappings.Add(FlipkartFieldMapping);
                                }
                            }
                        }
                    }
                }

                return FlipkartFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion Public Methods
    }
}
