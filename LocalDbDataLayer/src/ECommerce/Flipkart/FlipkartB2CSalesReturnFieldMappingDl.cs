/*
 * Keeps one company's list of column mappings in its own SQLite file under the user's
 * application-data folder. The constructor only works out the folder and a connection string. Each
 * public method opens a fresh connection, creates the single table if it is absent, does its work
 * and disposes the connection. So the methods can be called in any order, and the instance holds
 * no state beyond the connection string. Add appends without removing old rows, so replacing the
 * stored set means calling Delete and then Add. Every failure is logged and rethrown to the
 * caller.
 */
using BusinessEntity.ECommerce.Flipkart;
using LocalDbDataLayer.Interface.ECommerce.Flipkart;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using System.IO;
using log4net;

namespace LocalDbDataLayer.ECommerce.Flipkart
{
    /// <summary>
    /// Two instances built with the same company id point at the same database file and so see the
    /// same rows.
    /// </summary>
    public class FlipkartB2CSalesReturnFieldMappingDl : IFlipkartB2CSalesReturnFieldMappingDl
    {
        /// <summary>
        /// The logger is named after this class, so log4net configuration can route or filter its
        /// entries by type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor and read by every method; it is the only state an instance
        /// carries.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// For a company id such as 00000000-0000-0000-0000-000000000001 the file becomes
        /// &lt;AppData&gt;\PririRaApp\LocalDb\Tally\00000000-0000-0000-0000-000000000001\FlipkartSalesReturnFieldMappingB2C.db;
        /// nothing opens the database here, and the file itself appears on the first Open.
        /// </summary>
        public FlipkartB2CSalesReturnFieldMappingDl(Guid companyId)
        {
            var localDataBaseHomeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Directory.CreateDirectory also creates missing parent folders and does nothing when
            // the folder exists, so these checks only skip a call.
            if (!Directory.Exists(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally"));
            }
            var tallyCompanyDir = Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyCompanyDir))
            {
                Directory.CreateDirectory(tallyCompanyDir);
            }

            string localDbPath = Path.Combine(tallyCompanyDir, "FlipkartSalesReturnFieldMappingB2C.db");

            // Pooling=false lets each disposed connection release the file at once,
            // FailIfMissing=false lets Open create an empty database when the file is absent, and
            // BinaryGUID=False stores Guid values as text; the quotes keep a path with spaces or
            // semicolons as one value.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Inserts one row per mapping, each stamped with userName and the local time; the table
        /// has no key or unique constraint, so calling this twice with the same list stores every
        /// mapping twice.
        /// </summary>
        public void AddFlipkartB2CSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Runs before any insert so the first call on a new file creates the
                        // schema; Delete and Get begin with the same statement.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // A null list still leaves the table created and simply inserts nothing,
                        // the same outcome as an empty list.
                        if (flipkartSalesReturnFieldMappings != null)
                            foreach (var item in flipkartSalesReturnFieldMappings)
                            {
                                // No explicit transaction is opened, so each INSERT commits on its
                                // own and an exception partway through keeps the rows already
                                // written.
                                command.CommandText = @"INSERT INTO FlipkartB2CSalesReturnFieldMapping(PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @FlipkartColumnName, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();
                                var paramPririRaColumnName = command.CreateParameter();
                                paramPririRaColumnName.ParameterName = "@PririRaColumnName";
                                paramPririRaColumnName.Value = item.PririRaColumnName;                                
                                // The collection is cleared at the start of each pass, so each row
                                // binds only its own values by name.
                                command.Parameters.Add(paramPririRaColumnName);

                                var paramFlipkartColumnName = command.CreateParameter();
                                paramFlipkartColumnName.ParameterName = "@FlipkartColumnName";
                                paramFlipkartColumnName.Value = item.FlipkartColumnName;                                
                                command.Parameters.Add(paramFlipkartColumnName);

                                var paramCreatedBy = command.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;                                
                                command.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = command.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // Read once per row, so rows from one call can differ by a few
                                // ticks; it is local time and no offset is stored with it.
                                paramCreatedDate.Value = DateTime.Now;                                
                                command.Parameters.Add(paramCreatedDate);

                                command.ExecuteNonQuery();
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                // The detail text from ExceptionUtility is logged, then the bare throw rethrows
                // the same exception with its original stack trace.
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes every row but keeps the table; creating the table first lets this run on a
        /// brand-new file instead of failing on a missing table.
        /// </summary>
        public void DeleteFlipkartB2CSalesReturnFieldMappings()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM FlipkartB2CSalesReturnFieldMapping";
                        command.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting flipkartSalesReturn field mapping b2b. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a new object for each stored row, in whatever order SQLite returns them because
        /// the query has no ORDER BY; an empty or new table gives an empty list, never null.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2CSalesReturnFieldMappings()
        {
            try
            {
                List<FlipkartFieldMapping> flipkartFieldMappings = new List<FlipkartFieldMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2CSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = @"SELECT PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate FROM FlipkartB2CSalesReturnFieldMapping";
                        using (var dr = command.ExecuteReader())
                        {
                            // When the table is empty the loop is skipped and the empty list
                            // created above is returned.
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    FlipkartFieldMapping flipkartFieldMapping = new FlipkartFieldMapping();
                                    flipkartFieldMapping.PririRaColumnName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    // A stored NULL in these columns is read as null.
                                    flipkartFieldMapping.FlipkartColumnName = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    flipkartFieldMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);                                    
                                    // The stored date is read as text and parsed with the current
                                    // culture; if parsing fails, the out value stays
                                    // DateTime.MinValue, and that is what CreatedDate receives.
                                    DateTime.TryParse(dr.GetString(3), out DateTime createdDateString);
                                    flipkartFieldMapping.CreatedDate = createdDateString;                                    
                                    flipkartFieldMappings.Add(flipkartFieldMapping);
                                }
                            }
                        }
                    }

                }

                return flipkartFieldMappings;
            }
            catch (Exception ex)
            {
                // Reading errors are logged the same way as in Add and Delete and then rethrown,
                // so a caller never gets a partial list.
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
