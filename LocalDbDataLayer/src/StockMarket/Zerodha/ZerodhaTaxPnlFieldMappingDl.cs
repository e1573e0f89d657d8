/*
 * Saves and loads one company's pairs of column names, each pairing a PririRa column with a
 * Zerodha tax P&L column, in ZerodhaTaxPnlFieldMapping.db inside the company folder. The
 * constructor makes sure the folders exist and fixes the connection string, and that string is the
 * only state the three methods share. Each of Add, Delete and Get opens a fresh connection,
 * creates the table if needed, runs its statements and then disposes the connection. Because the
 * file differs from the DP and AMC mapping's file, clearing one mapping never affects the other. A
 * replace is a Delete followed by an Add, run as two separate connections.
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
    /// Keeps one tax profit-and-loss mapping set per company in a single database file, laid out
    /// the same way as the depository and fund-charge mapping but in a separate file.
    /// </summary>
    public class ZerodhaTaxPnlFieldMappingDl : IZerodhaTaxPnlFieldMappingDl
    {
        /// <summary>
        /// The logger is named after this class, which tags the error lines written in the catch
        /// blocks.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The constructor always replaces this empty default, so no method runs with an empty data
        /// source.
        /// </summary>
        private string localDbConnectionString = string.Empty;


        /// <summary>
        /// Creates the company folder if needed, so SQLite can create ZerodhaTaxPnlFieldMapping.db
        /// on first open.
        /// </summary>
        public ZerodhaTaxPnlFieldMappingDl(Guid companyId)
        {
            // The per-user ApplicationData folder is the root, so each user has a separate copy of
            // the mappings.
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            // The default Guid format is the 36-character hyphenated form, which becomes the
            // company folder's name.
            string companyFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString()
                    });
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            // For a given company every instance points at this same file, so a Delete through one
            // instance clears what another instance added.
            string localDbFilePath = Path.Combine(companyFolderPath, "ZerodhaTaxPnlFieldMapping.db");

            // Pooling=false releases the file when each connection is disposed.
            // FailIfMissing=false lets the first open create the file.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows only, so replacing a saved set needs Delete first. A null list only ensures
        /// the table exists.
        /// </summary>
        public void AddZerodhaTaxPnlFieldMapping(List<ZerodhaTaxPnlFieldMapping> zerodhaTaxPnlFieldMappings, string userName)
        {
            try
            {
                // Disposing the connection at the end of the using block releases the file even on
                // failure, since pooling is off.
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // The table has no unique key, so saving the same pair twice stores it
                        // twice, and Get relies on this column order when reading by ordinal.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaTaxPnlFieldMapping(PririRaColumnName TEXT, ZerodhaTaxPnlColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // With an empty list the loop body never runs and only the table creation
                        // happens.
                        if (zerodhaTaxPnlFieldMappings != null)
                        {
                            // Each insert commits by itself because no transaction is opened, so
                            // if one row in the middle fails, the rows before it remain saved.
                            foreach (var zerodhaTaxPnlFieldMapping in zerodhaTaxPnlFieldMappings)
                            {
                                // The command is reused across rows; each row clears its parameters
                                // and adds four to the same command.
                                command.CommandText = "INSERT INTO ZerodhaTaxPnlFieldMapping(PririRaColumnName, ZerodhaTaxPnlColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @ZerodhaTaxPnlColumnName, @CreatedBy, @CreatedDate)";
                                // Each row clears the previous row's parameters first, so only the
                                // current row's four values are bound.
                                command.Parameters.Clear();

                                var PririRaColumnName = command.CreateParameter();
                                PririRaColumnName.ParameterName = "@PririRaColumnName";
                                PririRaColumnName.Value = zerodhaTaxPnlFieldMapping.PririRaColumnName;
                                command.Parameters.Add(PririRaColumnName);

                                var ZerodhaTaxPnlColumnName = command.CreateParameter();
                                ZerodhaTaxPnlColumnName.ParameterName = "@ZerodhaTaxPnlColumnName";
                                ZerodhaTaxPnlColumnName.Value = zerodhaTaxPnlFieldMapping.ZerodhaTaxPnlColumnName;
                                command.Parameters.Add(ZerodhaTaxPnlColumnName);

                                var CreatedBy = command.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                // One userName is recorded for all the rows this call adds.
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
                // The detailed exception text goes to the log, and the bare throw keeps the
                // original exception and stack for the caller.
                _logger.Error($"Exception while adding tax and pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Clears every row for the company but keeps the file. The table is created first so that
        /// deleting from a new database does not fail.
        /// </summary>
        public void DeleteZerodhaTaxPnlFieldMappings()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaTaxPnlFieldMapping(PririRaColumnName TEXT, ZerodhaTaxPnlColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // Without a WHERE clause, this removes every row held for the company.
                        command.CommandText = "DELETE FROM ZerodhaTaxPnlFieldMapping";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting tax and pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list when nothing is stored.
        /// </summary>
        public List<ZerodhaTaxPnlFieldMapping> GetZerodhaTaxPnlFieldMappings()
        {
            try
            {
                // Created up front so that an empty table returns this empty list rather than
                // null.
                var zerodhaTaxPnlFieldMappings = new List<ZerodhaTaxPnlFieldMapping>();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS ZerodhaTaxPnlFieldMapping(PririRaColumnName TEXT, ZerodhaTaxPnlColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // No ORDER BY is given, so the row order is not guaranteed to match
                        // insertion order.
                        command.CommandText = "SELECT PririRaColumnName, ZerodhaTaxPnlColumnName, CreatedBy, CreatedDate FROM ZerodhaTaxPnlFieldMapping";
                        using (var reader = command.ExecuteReader())
                        {
                            // With no rows, the loop is skipped and the empty list is returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var zerodhaTaxPnlFieldMapping = new ZerodhaTaxPnlFieldMapping();
                                    // A NULL text column is read as null, and a date that does not
                                    // parse becomes DateTime.MinValue.
                                    zerodhaTaxPnlFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    zerodhaTaxPnlFieldMapping.ZerodhaTaxPnlColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    zerodhaTaxPnlFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // The date comes back as text and is parsed with the current
                                    // culture's settings.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    zerodhaTaxPnlFieldMapping.CreatedDate = createdDate;

                                    zerodhaTaxPnlFieldMappings.Add(zerodhaTaxPnlFieldMapping);
                                }
                            }
                        }
                    }
                }

                // The mappings are plain objects that stay usable after the connection has been
                // disposed.
                return zerodhaTaxPnlFieldMappings;
            }
            catch (Exception ex)
            {
                // Logged and then rethrown as the same exception.
                _logger.Error($"Exception while getting tax and pnl field mapping. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
