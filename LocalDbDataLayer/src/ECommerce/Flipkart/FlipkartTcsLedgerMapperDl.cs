/*
 * Persists a company's Tcs ledger name/value pairs in a separate SQLite file under the user's
 * application-data folder. The constructor resolves the company folder and connection string and
 * touches no data. Each of Add, Delete and Get opens its own connection, creates the single table
 * when it is missing, and closes the connection on exit, so call order does not matter. Add never
 * removes existing rows, so replacing the stored pairs means running Delete and then Add. Failures
 * are logged and rethrown unchanged.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Text;
using Utility;
using System.IO;
using log4net;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// Every instance for the same company id resolves to the same database file, so all of them
    /// share one set of rows.
    /// </summary>
    public class FlipkartTcsLedgerMapperDl : IFlipkartTcsLedgerMapperDl
    {
        /// <summary>
        /// Named after this class, so log4net configuration can pick out these entries by type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned once by the constructor; it is the only thing an instance remembers between
        /// calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// For a company id of 00000000-0000-0000-0000-000000000003 the path is
        /// &lt;AppData&gt;\PririRaApp\LocalDb\Tally\00000000-0000-0000-0000-000000000003\FlipkartTcsLedgerMapping.db;
        /// the database file is only created when a method first opens it.
        /// </summary>
        public FlipkartTcsLedgerMapperDl(Guid companyId)
        {
            var localDataBaseHomeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Directory.CreateDirectory makes missing parents itself and ignores a folder that
            // exists, so these checks merely skip a call.
            if (!Directory.Exists(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally"));
            }
            var tallyCompanyDir = Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyCompanyDir))
            {
                Directory.CreateDirectory(tallyCompanyDir);
            }

            string localDbPath = Path.Combine(tallyCompanyDir, "FlipkartTcsLedgerMapping.db");

            // Pooling=false frees the file as soon as a connection is disposed,
            // FailIfMissing=false lets Open create a missing database, and BinaryGUID=False stores
            // Guid values as text; quoting the path keeps spaces or semicolons inside it from
            // splitting the string.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Adds one row per mapping, stamped with userName and local time; with no key or unique
        /// constraint, repeating a call stores the same pairs again.
        /// </summary>
        public void AddFlipkartTcsLedgerMapper(List<FlipkartTcsMapping> flipkartTcsMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Ensures the schema exists before any insert on a new file; Delete and
                        // Get open with this same statement.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartTcsLedgerMapping(FlipkartTcsLedgerName TEXT, FlipkartTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // A null list leaves just the created table and no new rows, the same
                        // result as an empty list.
                        if (flipkartTcsMappings != null)
                            foreach (var item in flipkartTcsMappings)
                            {
                                // Without an explicit transaction each INSERT commits by itself,
                                // so if one row fails the earlier rows from this call remain
                                // stored.
                                command.CommandText = @"INSERT INTO FlipkartTcsLedgerMapping(FlipkartTcsLedgerName, FlipkartTcsLedgerValue, CreatedBy, CreatedDate) VALUES(@FlipkartTcsLedgerName, @FlipkartTcsLedgerValue, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();
                                var paramFlipkartTcsLedgerName = command.CreateParameter();
                                paramFlipkartTcsLedgerName.ParameterName = "@FlipkartTcsLedgerName";
                                paramFlipkartTcsLedgerName.Value = item.FlipkartTcsLedgerName;                                
                                // The parameter collection is cleared at the start of each row, so
                                // each row binds only its own values by name.
                                command.Parameters.Add(paramFlipkartTcsLedgerName);

                                var paramFlipkartTcsLedgerValue = command.CreateParameter();
                                paramFlipkartTcsLedgerValue.ParameterName = "@FlipkartTcsLedgerValue";
                                paramFlipkartTcsLedgerValue.Value = item.FlipkartTcsLedgerValue;                                
                                command.Parameters.Add(paramFlipkartTcsLedgerValue);

                                var paramCreatedBy = command.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;                                
                                command.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = command.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // Evaluated per row, so rows saved together can carry slightly
                                // different times; the value is local time and no offset is kept.
                                paramCreatedDate.Value = DateTime.Now;                                
                                command.Parameters.Add(paramCreatedDate);

                                command.ExecuteNonQuery();
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                // ExceptionUtility supplies the logged detail, and the bare throw rethrows the
                // original exception with its stack trace.
                _logger.Error("Exception while adding Flipkart Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Empties the table but leaves it in place; the preceding CREATE lets the delete succeed
        /// even on a file that has never held the table.
        /// </summary>
        public void DeleteFlipkartTcsLedgerMapper()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartTcsLedgerMapping(FlipkartTcsLedgerName TEXT, FlipkartTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM FlipkartTcsLedgerMapping";
                        command.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart Tcs mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns a new FlipkartTcsMapping per stored row, in SQLite's own order as the query has
        /// no ORDER BY; an empty table yields an empty list rather than null.
        /// </summary>
        public List<FlipkartTcsMapping> GetFlipkartTcsLedgerMapper()
        {
            try
            {
                List<FlipkartTcsMapping> flipkartTcsMappings = new List<FlipkartTcsMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartTcsLedgerMapping(FlipkartTcsLedgerName TEXT, FlipkartTcsLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = @"SELECT FlipkartTcsLedgerName, FlipkartTcsLedgerValue, CreatedBy, CreatedDate FROM FlipkartTcsLedgerMapping";
                        using (var dr = command.ExecuteReader())
                        {
                            // No rows means the loop never runs and the empty list is returned.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    FlipkartTcsMapping flipkartTcsMapping = new FlipkartTcsMapping();
                                    // A NULL name or creator is read as null and a NULL value as an
                                    // empty string; a NULL date throws and is rethrown.
                                    flipkartTcsMapping.FlipkartTcsLedgerName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    flipkartTcsMapping.FlipkartTcsLedgerValue = dr.IsDBNull(1) ? string.Empty : dr.GetString(1);
                                    flipkartTcsMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);                                    
                                    // The date text is parsed using the current culture; on a
                                    // failed parse the out value stays DateTime.MinValue, which
                                    // becomes CreatedDate.
                                    DateTime.TryParse(dr.GetString(3), out DateTime createdDateString);
                                    flipkartTcsMapping.CreatedDate = createdDateString;                                    
                                    flipkartTcsMappings.Add(flipkartTcsMapping);
                                }
                            }
                        }
                    }

                }

                return flipkartTcsMappings;
            }
            catch (Exception ex)
            {
                // Logged like Add and Delete and rethrown, so a caller never receives a half-built
                // list.
                _logger.Error("Exception while getting Flipkart Tcs ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
