/*
 * Saves and loads a company's GSTR2 column mapping, pairs of PririRa and Marg column names with
 * who saved them and when, in a SQLite file of its own. The constructor prepares the folder and
 * the connection string and opens nothing. The Add, Delete and Get methods each open a fresh
 * connection, create the table when it is missing, and run their statements. Because of that
 * repeated CREATE, any of them can be the first call on a new file. Failures are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using log4net;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    /// <summary>
    /// Class to handle database operation data related to local db of Marg.
    /// </summary>
    public class MargGSTR2FieldMappingDl : IMargGSTR2FieldMappingDl
    {
        /// <summary>
        /// Initialize the logger object.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Variable to store connection string for local db.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Parameterized constructor for class initialization.
        /// </summary>
        /// <param name="companyId">Company Id for the application</param>
        public MargGSTR2FieldMappingDl(Guid companyId)
        {
            // The roaming application data folder of the current user is the root of the local
            // database tree.
            string localDbBasePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(localDbBasePath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localDbBasePath, "PririRaApp", "LocalDb", "Tally"));
            }

            // The company Guid, written in its default hyphenated form, names the per-company
            // folder.
            var companyIdFolderPath = Path.Combine(localDbBasePath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());

            if (!Directory.Exists(companyIdFolderPath))
            {
                Directory.CreateDirectory(companyIdFolderPath);
            }

            // Example: <AppData>\PririRaApp\LocalDb\Tally\<companyId>\MargFieldMappingGSTR2.db.
            // Sibling classes keep their mappings in differently named files in the same folder.
            var dbFileName = Path.Combine(companyIdFolderPath, "MargFieldMappingGSTR2.db");
            // FailIfMissing=false makes SQLite create the file when absent, and Pooling=false
            // closes the file once each connection is disposed.
            localDbConnectionString = string.Format(CultureInfo.InvariantCulture, "Data Source=\"" + dbFileName + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Method to save excel column mapping for Marg field mapping in local db.
        /// </summary>
        /// <param name="margFieldMappings">List of field mappings to save.</param>
        public void AddMargGSTR2FieldMapping(List<MargFieldMapping> margFieldMappings, string userName)
        {
            // Existing rows are kept and new ones appended. With no key, duplicates pile up, so
            // DeleteMargGSTR2FieldMappings has to run first when the whole mapping is being
            // replaced.
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {

                        // Keep this schema identical to the CREATE statements in the other two
                        // methods and to the SELECT column list.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2FieldMapping" +
                            "(PririRaColumnName TEXT, MargColumnName TEXT, " +
                            "CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // Insert the records.
                        if (margFieldMappings != null)
                        {
                            // For a null or empty list no row is written, though the table now
                            // exists.
                            foreach(var item in margFieldMappings)
                            {
                                // The same command is reused, so the INSERT text is set here,
                                // overwriting the CREATE text on the first iteration.
                                command.CommandText = "INSERT INTO MargGSTR2FieldMapping (PririRaColumnName, MargColumnName, CreatedBy, CreatedDate) " +
                                                        "VALUES(@PririRaColumnName, @MargColumnName, @CreatedBy, @CreatedDate)";
                                // Clearing removes the last row's bound values so each INSERT
                                // carries exactly four parameters.
                                command.Parameters.Clear();

                                command.Parameters.Add(new SQLiteParameter("@PririRaColumnName", item.PririRaColumnName));
                                command.Parameters.Add(new SQLiteParameter("@MargColumnName", item.MargColumnName));
                                // The same userName is stamped on every row of the call.
                                command.Parameters.Add(new SQLiteParameter("@CreatedBy", userName));
                                // Each row records the local time at which its own insert was
                                // prepared.
                                command.Parameters.Add(new SQLiteParameter("@CreatedDate", DateTime.Now));

                                // Every INSERT is its own implicit transaction. If the fourth of
                                // ten fails, the first three remain and the exception goes to the
                                // caller.
                                command.ExecuteNonQuery();

                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding Marg field mapping with gstr2. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // The bare throw rethrows the same exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Method to delete all record in marg field mapping.
        /// </summary>
        public void DeleteMargGSTR2FieldMappings()
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The table is created before deleting so the DELETE never fails on a
                        // fresh file.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2FieldMapping" +
                            "(PririRaColumnName TEXT, MargColumnName TEXT, " +
                            "CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // Every mapping row goes; the empty table remains for later inserts.
                        command.CommandText = "DELETE FROM MargGSTR2FieldMapping";
                        command.ExecuteNonQuery();

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Marg field mapping with gstr2. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to get marg field mapping.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR2FieldMappings()
        {
            try
            {
                // Created before the query so an empty table yields an empty list rather than
                // null.
                var margGSTR2FieldMappings = new List<MargFieldMapping>();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2FieldMapping" +
                            "(PririRaColumnName TEXT, MargColumnName TEXT, " +
                            "CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // No ORDER BY is given, so row order is up to SQLite.
                        command.CommandText = "SELECT PririRaColumnName, MargColumnName, CreatedBy, CreatedDate FROM MargGSTR2FieldMapping";

                        using (SQLiteDataReader rdr = command.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    var margGSTR2FieldMapping = new MargFieldMapping();
                                    // A NULL text column is read as null.
                                    margGSTR2FieldMapping.PririRaColumnName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    margGSTR2FieldMapping.MargColumnName = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                                    margGSTR2FieldMapping.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                                    DateTime createdDate;
                                    // CreatedDate comes back as text and is parsed. A value that
                                    // does not parse gives DateTime.MinValue and does not stop the
                                    // read.
                                    DateTime.TryParse(rdr.GetString(3), out createdDate);
                                    margGSTR2FieldMapping.CreatedDate = createdDate;

                                    margGSTR2FieldMappings.Add(margGSTR2FieldMapping);
                                }
                            }
                        }
                    }
                }

                return margGSTR2FieldMappings;
            }
            catch (Exception ex)
            {
                // The failure is logged with its details and rethrown to the caller.
                _logger.Error($"Exception while getting Marg field mapping with gstr2. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
