/*
 * Saves and loads a company's expense ledger name/value pairs in a dedicated SQLite file kept in
 * the user's application-data folder. Building an instance only prepares the company folder and a
 * connection string, which is its sole state. Add, Delete and Get each open their own short-lived
 * connection and first create the one table if it does not exist. For that reason, no method has
 * to run before another. Because Add only appends, replacing the saved pairs takes a Delete
 * followed by an Add. Errors in any method are logged and then rethrown.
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
    /// Instances made with the same company id share one database file, so rows written through one
    /// are read through the other.
    /// </summary>
    public class FlipkartExpenseLedgerMapperDl : IFlipkartExpenseLedgerMapperDl
    {
        /// <summary>
        /// The log4net logger takes this class as its name, so its messages can be routed or
        /// filtered by type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled in by the constructor and used by all three methods; the instance keeps nothing
        /// else between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// A company id such as 00000000-0000-0000-0000-000000000002 yields
        /// &lt;AppData&gt;\PririRaApp\LocalDb\Tally\00000000-0000-0000-0000-000000000002\FlipkartExpenseLedgerMapping.db;
        /// no database work happens here, and the file is created when a method first opens it.
        /// </summary>
        public FlipkartExpenseLedgerMapperDl(Guid companyId)
        {
            var localDataBaseHomeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // CreateDirectory builds any missing parents and is a no-op for an existing folder, so
            // these existence checks only avoid a call.
            if (!Directory.Exists(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally"));
            }
            var tallyCompanyDir = Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyCompanyDir))
            {
                Directory.CreateDirectory(tallyCompanyDir);
            }

            string localDbPath = Path.Combine(tallyCompanyDir, "FlipkartExpenseLedgerMapping.db");

            // With Pooling=false a disposed connection frees the file immediately;
            // FailIfMissing=false makes Open create the database when absent; BinaryGUID=False
            // keeps Guid values as text; the double quotes keep a path containing spaces or
            // semicolons intact.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Appends one row per mapping with userName and the current local time; nothing stops
        /// duplicates, so the same pair added twice is stored and later returned twice.
        /// </summary>
        public void AddFlipkartExpenseLedgerMapper(List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Creating the table before inserting lets this be the first call on a new
                        // file; Delete and Get start with the same statement.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartExpenseLedgerMapping(FlipkartExpenseLedgerName TEXT, FlipkartExpenseLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // With a null list the table is still created and the method returns
                        // without inserting, just as for an empty list.
                        if (flipkartExpenseMappings != null)
                            foreach (var item in flipkartExpenseMappings)
                            {
                                // The inserts run outside any explicit transaction, so each row
                                // commits separately and rows written before an exception stay in
                                // the file.
                                command.CommandText = @"INSERT INTO FlipkartExpenseLedgerMapping(FlipkartExpenseLedgerName, FlipkartExpenseLedgerValue, CreatedBy, CreatedDate) VALUES(@FlipkartExpenseLedgerName, @FlipkartExpenseLedgerValue, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();
                                var paramFlipkartExpenseLedgerName = command.CreateParameter();
                                paramFlipkartExpenseLedgerName.ParameterName = "@FlipkartExpenseLedgerName";
                                paramFlipkartExpenseLedgerName.Value = item.FlipkartExpenseLedgerName;                                
                                // Parameters are cleared at the start of each pass on the same
                                // command, so each row binds only its own values by name.
                                command.Parameters.Add(paramFlipkartExpenseLedgerName);

                                var paramFlipkartExpenseLedgerValue = command.CreateParameter();
                                paramFlipkartExpenseLedgerValue.ParameterName = "@FlipkartExpenseLedgerValue";
                                paramFlipkartExpenseLedgerValue.Value = item.FlipkartExpenseLedgerValue;                                
                                command.Parameters.Add(paramFlipkartExpenseLedgerValue);

                                var paramCreatedBy = command.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;                                
                                command.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = command.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // Taken fresh for each row, so timestamps within one call may
                                // differ slightly; it is local time without an offset.
                                paramCreatedDate.Value = DateTime.Now;                                
                                command.Parameters.Add(paramCreatedDate);

                                command.ExecuteNonQuery();
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                // The logged text comes from ExceptionUtility, and the bare throw passes the
                // original exception on with its stack trace.
                _logger.Error("Exception while adding Flipkart Expense mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears all rows while keeping the table; the CREATE first means a call on a new file
        /// deletes nothing rather than failing on a missing table.
        /// </summary>
        public void DeleteFlipkartExpenseLedgerMapper()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartExpenseLedgerMapping(FlipkartExpenseLedgerName TEXT, FlipkartExpenseLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM FlipkartExpenseLedgerMapping";
                        command.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Flipkart Expense mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps each stored row to a new FlipkartExpenseMapping, in whatever order SQLite returns
        /// them since there is no ORDER BY; with no rows the result is an empty list, not null.
        /// </summary>
        public List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper()
        {
            try
            {
                List<FlipkartExpenseMapping> flipkartExpenseMappings = new List<FlipkartExpenseMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartExpenseLedgerMapping(FlipkartExpenseLedgerName TEXT, FlipkartExpenseLedgerValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = @"SELECT FlipkartExpenseLedgerName, FlipkartExpenseLedgerValue, CreatedBy, CreatedDate FROM FlipkartExpenseLedgerMapping";
                        using (var dr = command.ExecuteReader())
                        {
                            // An empty table skips the loop, and the empty list built above is
                            // returned.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    FlipkartExpenseMapping flipkartExpenseMapping = new FlipkartExpenseMapping();
                                    // A NULL name or CreatedBy is read as null, and a NULL value as
                                    // an empty string.
                                    flipkartExpenseMapping.FlipkartExpenseLedgerName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    flipkartExpenseMapping.FlipkartExpenseLedgerValue = dr.IsDBNull(1) ? string.Empty : dr.GetString(1);
                                    flipkartExpenseMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);                                    
                                    // CreatedDate is read as text and parsed with the current
                                    // culture; when parsing fails the out value is left at
                                    // DateTime.MinValue and assigned as is.
                                    DateTime.TryParse(dr.GetString(3), out DateTime createdDateString);
                                    flipkartExpenseMapping.CreatedDate = createdDateString;                                    
                                    flipkartExpenseMappings.Add(flipkartExpenseMapping);
                                }
                            }
                        }
                    }

                }

                return flipkartExpenseMappings;
            }
            catch (Exception ex)
            {
                // Logged like the other methods and rethrown, so callers see the failure instead
                // of a partly filled list.
                _logger.Error("Exception while getting Flipkart Expense ledger mapper. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
