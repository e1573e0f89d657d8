/*
 * Keeps one company's business sales-return column mappings in a local SQLite file under the
 * per-user application data folder. The constructor builds the per-company folder and the
 * connection string, which is the only state the methods share. Add, Delete and Get each open and
 * dispose their own connection and first create the table if it is missing, so any of them can run
 * first on a new file. Replacing the stored set takes a Delete followed by an Add. Every failure
 * is logged and then passed on to the caller.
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
    /// Stores the business sales-return column mappings for one company in
    /// FlipkartSalesReturnFieldMappingB2B.db, kept apart from the consumer file.
    /// </summary>
    public class FlipkartB2BSalesReturnFieldMappingDl : IFlipkartB2BSalesReturnFieldMappingDl
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection when the
        /// instance is built.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only in the constructor; each method opens a fresh connection from it, so instances
        /// hold no open handle between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        /// <summary>
        /// Ensures the company folder exists; the database file itself is created on first open.
        /// </summary>
        public FlipkartB2BSalesReturnFieldMappingDl(Guid companyId)
        {
            // Because the folder comes from the per-user application data location, each Windows
            // user has separate mapping files.
            var localDataBaseHomeDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally"));
            }
            // Guid.ToString gives the hyphenated 36-character form, so each company id gets its
            // own folder and therefore its own database file.
            var tallyCompanyDir = Path.Combine(localDataBaseHomeDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyCompanyDir))
            {
                Directory.CreateDirectory(tallyCompanyDir);
            }

            // The file name is fixed per company folder, so two instances built with the same
            // companyId read and write the same data.
            string localDbPath = Path.Combine(tallyCompanyDir, "FlipkartSalesReturnFieldMappingB2B.db");

            // FailIfMissing=false makes the first open create the file; Pooling=false releases it
            // when each connection is disposed.
            localDbConnectionString = string.Format(@"Data Source=""{0}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localDbPath);
        }

        /// <summary>
        /// Inserts alongside existing rows; replacing needs a delete first. A null list only
        /// creates the table.
        /// </summary>
        public void AddFlipkartB2BSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    // This first Open on a company creates an empty database file at the built
                    // path.
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // Every method creates the table if missing, so none depends on another
                        // running first.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2BSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // An empty list behaves like null: the table is ensured and nothing is
                        // inserted.
                        if (flipkartSalesReturnFieldMappings != null)
                            foreach (var item in flipkartSalesReturnFieldMappings)
                            {
                                // No transaction, so rows before a failing one remain stored.
                                command.CommandText = @"INSERT INTO FlipkartB2BSalesReturnFieldMapping(PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @FlipkartColumnName, @CreatedBy, @CreatedDate)";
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
                                // The same userName is stamped on every row written in this call.
                                paramCreatedBy.Value = userName;                                
                                command.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = command.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // DateTime.Now is read once per row in local time with no offset,
                                // so rows from one call can differ slightly in time.
                                paramCreatedDate.Value = DateTime.Now;                                
                                command.Parameters.Add(paramCreatedDate);

                                command.ExecuteNonQuery();
                            }
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding flipkartSalesReturn field mapping b2b. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                // Logged and rethrown unchanged.
                throw;
            }
        }

        /// <summary>
        /// Empties the table and keeps it in place, which is the step callers need before Add to
        /// replace the stored mappings.
        /// </summary>
        public void DeleteFlipkartB2BSalesReturnFieldMappings()
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2BSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Without this step, a DELETE against a file that never had the table
                        // would fail with a missing-table error instead of deleting nothing.
                        command.ExecuteNonQuery();
                        // Deletes every business sales-return mapping for this company and keeps
                        // the table.
                        command.CommandText = "DELETE FROM FlipkartB2BSalesReturnFieldMapping";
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
        /// Never returns null; with no rows the list is empty.
        /// </summary>
        public List<FlipkartFieldMapping> GetFlipkartB2BSalesReturnFieldMappings()
        {
            try
            {
                // The list is created before the connection opens, so a table with no rows still
                // returns an empty list.
                List<FlipkartFieldMapping> flipkartFieldMappings = new List<FlipkartFieldMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS FlipkartB2BSalesReturnFieldMapping(PririRaColumnName TEXT, FlipkartColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // This makes a read on a brand-new file return an empty list rather than
                        // fail on a missing table.
                        command.ExecuteNonQuery();
                        // There is no ORDER BY, so callers should not depend on the order of the
                        // rows. The column order here fixes the ordinals 0 to 3 used below.
                        command.CommandText = @"SELECT PririRaColumnName, FlipkartColumnName, CreatedBy, CreatedDate FROM FlipkartB2BSalesReturnFieldMapping";
                        using (var dr = command.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    FlipkartFieldMapping flipkartFieldMapping = new FlipkartFieldMapping();
                                    // Ordinal 0 is PririRaColumnName, matching its position in the
                                    // SELECT list.
                                    flipkartFieldMapping.PririRaColumnName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    // A NULL in the three text columns is read as null.
                                    flipkartFieldMapping.FlipkartColumnName = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    flipkartFieldMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);                                    
                                    // A date that fails to parse becomes DateTime.MinValue
                                    // silently.
                                    DateTime.TryParse(dr.GetString(3), out DateTime createdDateString);
                                    // TryParse uses the current culture, so date text read under
                                    // different culture settings can parse to another value or
                                    // fall to MinValue.
                                    flipkartFieldMapping.CreatedDate = createdDateString;                                    
                                    flipkartFieldMappings.Add(flipkartFieldMapping);
                                }
                            }
                        }
                    }

                }

                // The list is returned after the reader and connection are disposed, so it is
                // detached from the database and owned by the caller.
                return flipkartFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkartSalesReturn field mapping b2b. Exception: " + Utility.ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so the caller sees where the SQLite
                // call failed.
                throw;
            }
        }
    }
}
