/*
 * Saves and loads one company's pairs of column names, each pairing a PririRa column with a
 * Zerodha DP and AMC column, in a SQLite file under the user's application-data folder. The
 * constructor creates the folders and builds the connection string, which is the only state the
 * methods share. Add, Delete and Get each open their own connection, create the table if it is
 * missing, run their statements and dispose the connection. Replacing a saved set takes a Delete
 * call and then an Add call on separate connections with no shared transaction, so if Add fails
 * after Delete has run, the stored set is left empty or partly written.
 */
using BusinessEntity.StockMarket.Zerodha;
using log4net;
using LocalDbDataLayer.Interface.StockMarket.Zerodha;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.StockMarket.Zerodha
{
    /// <summary>
    /// Keeps one mapping set per company in a single database file in the company folder, so a
    /// company has no named variants here.
    /// </summary>
    public class ZerodhaDpAndAmcFieldMappingDl : IZerodhaDpAndAmcFieldMappingDl
    {
        /// <summary>
        /// The logger is keyed to this class, so every error line below is tagged with it.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The only constructor always overwrites the empty default, so every method opens its
        /// connection from the path built there.
        /// </summary>
        private string localDbConnectionString = string.Empty;


        /// <summary>
        /// Creates the company folder if needed, so SQLite can create the database file there on
        /// first open.
        /// </summary>
        public ZerodhaDpAndAmcFieldMappingDl(Guid companyId)
        {
            // ApplicationData resolves per user, so two users of one machine keep separate mapping
            // files.
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            // Guid.ToString() gives the hyphenated 36-character form, so the file ends up at
            // ...\PririRaApp\LocalDb\Tally\<companyId>\ZerodhaDpAndAmcFieldMapping.db.
            string companyFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString()
                    });
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            // The file name is fixed, so every instance built for the same company reads and
            // writes the same file, and the tax P&L mapping uses a different file that this class
            // never touches.
            string localDbFilePath = Path.Combine(companyFolderPath, "ZerodhaDpAndAmcFieldMapping.db");

            // Pooling=false releases the file when each connection is disposed.
            // FailIfMissing=false lets the first open create the file.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows without clearing old ones, so callers replacing a mapping set must call
        /// Delete first or the sets will mix. A null list only ensures the table exists.
        /// </summary>
        public void AddZerodhaDpAndAmcFieldMapping(List<ZerodhaDpAndAmcFieldMapping> zerodhaDpAndAmcFieldMappings, string userName)
        {
            try
            {
                // The using block disposes the connection even when a statement throws, and with
                // pooling off that also closes the file.
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // The table has no key or unique constraint, so identical rows can
                        // coexist, and Get reads the columns by position in this order.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaDpAndAmcFieldMapping(PririRaColumnName TEXT, ZerodhaDpAndAmcColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // An empty list inserts nothing, so the call ends after creating the
                        // table.
                        if (zerodhaDpAndAmcFieldMappings != null)
                        {
                            // No transaction wraps the loop, so each insert commits on its own; if
                            // the third of five rows fails, the first two stay stored and the
                            // exception reaches the catch below.
                            foreach (var zerodhaDpAndAmcFieldMapping in zerodhaDpAndAmcFieldMappings)
                            {
                                // The command is reused across rows; each row clears its parameters
                                // and adds four to the same command.
                                command.CommandText = "INSERT INTO ZerodhaDpAndAmcFieldMapping(PririRaColumnName, ZerodhaDpAndAmcColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @ZerodhaDpAndAmcColumnName, @CreatedBy, @CreatedDate)";
                                // Clearing the parameters drops the previous row's set, so each
                                // execution binds only the current row's four values.
                                command.Parameters.Clear();

                                var PririRaColumnName = command.CreateParameter();
                                PririRaColumnName.ParameterName = "@PririRaColumnName";
                                PririRaColumnName.Value = zerodhaDpAndAmcFieldMapping.PririRaColumnName;
                                command.Parameters.Add(PririRaColumnName);

                                var ZerodhaDpAndAmcColumnName = command.CreateParameter();
                                ZerodhaDpAndAmcColumnName.ParameterName = "@ZerodhaDpAndAmcColumnName";
                                ZerodhaDpAndAmcColumnName.Value = zerodhaDpAndAmcFieldMapping.ZerodhaDpAndAmcColumnName;
                                command.Parameters.Add(ZerodhaDpAndAmcColumnName);

                                var CreatedBy = command.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                // Every row written by one call gets the same userName.
                                CreatedBy.Value = userName;
                                command.Parameters.Add(CreatedBy);

                                var CreatedDate = command.CreateParameter();
                                CreatedDate.ParameterName = "@CreatedDate";
                                // The time is stored as local time.
                                CreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(CreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception detail is logged, then the bare throw rethrows the original
                // exception with its stack trace to the caller.
                _logger.Error($"Exception while adding zerodha dp and amc field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Empties the table but keeps the file. The table is created first so that deleting from a
        /// new database does not fail.
        /// </summary>
        public void DeleteZerodhaDpAndAmcFieldMappings()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaDpAndAmcFieldMapping(PririRaColumnName TEXT, ZerodhaDpAndAmcColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // The statement has no WHERE clause, so every row in this company's file
                        // is removed.
                        command.CommandText = "DELETE FROM ZerodhaDpAndAmcFieldMapping";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting dp and amc field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list when nothing is stored.
        /// </summary>
        public List<ZerodhaDpAndAmcFieldMapping> GetZerodhaDpAndAmcFieldMappings()
        {
            try
            {
                // The list is created before the connection opens, so a table with no rows returns
                // this empty list.
                var zerodhaDpAndAmcFieldMappings = new List<ZerodhaDpAndAmcFieldMapping>();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaDpAndAmcFieldMapping(PririRaColumnName TEXT, ZerodhaDpAndAmcColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // The query has no ORDER BY, so SQL does not guarantee that rows come back
                        // in the order they were inserted.
                        command.CommandText = "SELECT PririRaColumnName, ZerodhaDpAndAmcColumnName, CreatedBy, CreatedDate FROM ZerodhaDpAndAmcFieldMapping";
                        using (var reader = command.ExecuteReader())
                        {
                            // When there are no rows the loop is skipped and the empty list is
                            // returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var zerodhaDpAndAmcFieldMapping = new ZerodhaDpAndAmcFieldMapping();
                                    // A NULL text column is read as null, and a date that does not
                                    // parse becomes DateTime.MinValue.
                                    zerodhaDpAndAmcFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    zerodhaDpAndAmcFieldMapping.ZerodhaDpAndAmcColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    zerodhaDpAndAmcFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // The stored date is read back as text and parsed with the
                                    // current culture's settings.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    zerodhaDpAndAmcFieldMapping.CreatedDate = createdDate;

                                    zerodhaDpAndAmcFieldMappings.Add(zerodhaDpAndAmcFieldMapping);
                                }
                            }
                        }
                    }
                }

                // The returned objects are plain values that are not tied to the disposed
                // connection.
                return zerodhaDpAndAmcFieldMappings;
            }
            catch (Exception ex)
            {
                // Logged and rethrown unchanged, so callers see the original exception.
                _logger.Error($"Exception while getting dp and amc field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
