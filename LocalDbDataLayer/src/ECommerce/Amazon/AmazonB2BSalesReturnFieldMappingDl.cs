/*
 * Keeps one company's B2B sales-return column mappings in a SQLite file under the user's
 * application-data folder, with one file per company id. The constructor only prepares the folder
 * and the connection string. Each public method then opens its own short-lived connection, creates
 * the table if it is absent, and runs its statements. Add appends one row per mapping, stamped
 * with the caller's user name and the local time. Delete empties the table, and Get reads every
 * row back. The table has no key, so repeated adds stack duplicate rows, and replacing a saved set
 * means deleting before adding.
 */
using BusinessEntity.ECommerce.Amazon;
using LocalDbDataLayer.Interface.ECommerce.Amazon;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Amazon
{
    /// <summary>
    /// Stores one company's B2B sales-return column mappings, pairing an PririRa column with an
    /// Amazon column name, in a per-company SQLite file.
    /// </summary>
    public class AmazonB2BSalesReturnFieldMappingDl : IAmazonB2BSalesReturnFieldMappingDl
    {
        /// <summary>
        /// The logger is named after the declaring type, so entries from this class can be filtered
        /// by that type name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and only read afterwards; every method builds its own
        /// connection from it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// No database is opened here. For a given company the file ends up at
        /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\AmazonSalesReturnFieldMappingB2B.db.
        /// </summary>
        public AmazonB2BSalesReturnFieldMappingDl(Guid companyId)
        {
            string specialPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Makes sure the shared Tally folder exists before the per-company subfolder is
            // created beneath it.
            if (!Directory.Exists(Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally"));
            }
            // The company Guid in its default string form names the subfolder, so each company
            // gets a separate database file.
            string tallyDataPath = Path.Combine(specialPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(tallyDataPath))
            {
                Directory.CreateDirectory(tallyDataPath);
            }
            string localConnectionPath = Path.Combine(tallyDataPath, "AmazonSalesReturnFieldMappingB2B.db");
            // FailIfMissing=false lets the first Open create the .db file. With Pooling=false,
            // disposing a connection releases the file instead of keeping it in a pool. The quotes
            // around the path keep folder names with spaces intact.
            localDbConnectionString = String.Format("Data Source=\"{0}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", localConnectionPath);
        }


        /// <summary>
        /// Add Amazon B2B SalesReturn Field Mapping
        /// </summary>
        public void AddAmazonB2BSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {

                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // The table is created on every call, so Add works on a brand-new file.
                        // The same CREATE text is repeated in Delete and Get, and a column change
                        // must be made in all three places. IF NOT EXISTS never alters a table
                        // that already exists.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // A null or empty list still leaves the table created and inserts nothing.
                        if (amazonSalesReturnFieldMappings != null)
                        {
                            // Each row is its own autocommitted insert with no enclosing
                            // transaction. If one insert throws, the rows inserted before it stay
                            // in the table.
                            foreach (var amazonSalesReturnFieldMapping in amazonSalesReturnFieldMappings)
                            {
                                command.CommandText = "INSERT INTO AmazonB2BSalesReturnFieldMapping(PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @AmazonColumnName, @CreatedBy, @CreatedDate)";
                                // The same command object is reused on every pass, so clearing
                                // stops the previous row's parameters from piling up under
                                // duplicate names.
                                command.Parameters.Clear();

                                SQLiteParameter parameterPririRaColumnName = command.CreateParameter();
                                parameterPririRaColumnName.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnName.Value = amazonSalesReturnFieldMapping.PririRaColumnName;
                                command.Parameters.Add(parameterPririRaColumnName);

                                SQLiteParameter parameterAmazonColumnName = command.CreateParameter();
                                parameterAmazonColumnName.ParameterName = "@AmazonColumnName";
                                parameterAmazonColumnName.Value = amazonSalesReturnFieldMapping.AmazonColumnName;
                                command.Parameters.Add(parameterAmazonColumnName);

                                SQLiteParameter parameterCreatedBY = command.CreateParameter();
                                parameterCreatedBY.ParameterName = "@CreatedBy";
                                parameterCreatedBY.Value = userName;
                                command.Parameters.Add(parameterCreatedBY);

                                SQLiteParameter parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Each row takes its own DateTime.Now reading in local time, so
                                // the timestamps within one batch can differ slightly.
                                parameterCreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(parameterCreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception detail is logged, then the bare rethrow passes the original
                // exception and stack trace on to the caller.
                this._logger.Error("Exception while adding amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Delete Amazon B2B SalesReturn Field Mapping
        /// </summary>
        public void DeleteAmazonB2BSalesReturnFieldMappings()
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        // Creating the table first keeps DELETE from failing with a missing-table
                        // error on a file that has never been written.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        // There is no WHERE clause, so every mapping in this company's file is
                        // removed.
                        command.CommandText = "DELETE FROM AmazonB2BSalesReturnFieldMapping";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while deleting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Get Amazon B2B SalesReturn Field Mappings
        /// </summary>
        public List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings()
        {
            try
            {
                // Returned even when the table is empty, so callers get an empty list and never
                // null.
                List<AmazonFieldMapping> amazonSalesReturnFieldMappings = new List<AmazonFieldMapping>();
                using (SQLiteConnection con = new SQLiteConnection(this.localDbConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand command = con.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS AmazonB2BSalesReturnFieldMapping(PririRaColumnName TEXT, AmazonColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                        command.CommandText = "SELECT PririRaColumnName, AmazonColumnName, CreatedBy, CreatedDate FROM AmazonB2BSalesReturnFieldMapping";
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    AmazonFieldMapping amazonSalesReturnFieldMapping = new AmazonFieldMapping();
                                    // Indexes follow the SELECT list: 0 is PririRaColumnName, 1 is
                                    // AmazonColumnName, 2 is CreatedBy and 3 is CreatedDate. The
                                    // query and these indexes must change together.
                                    amazonSalesReturnFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    amazonSalesReturnFieldMapping.AmazonColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    amazonSalesReturnFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    DateTime createdDate;
                                    // The date is read as text and parsed. If parsing fails,
                                    // TryParse leaves createdDate at DateTime.MinValue and the row
                                    // is still returned.
                                    DateTime.TryParse(reader.GetString(3), out createdDate);
                                    amazonSalesReturnFieldMapping.CreatedDate = createdDate;

                                    amazonSalesReturnFieldMappings.Add(amazonSalesReturnFieldMapping);
                                }
                            }
                        }
                    }
                }
                return amazonSalesReturnFieldMappings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting amazonSalesReturn field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
