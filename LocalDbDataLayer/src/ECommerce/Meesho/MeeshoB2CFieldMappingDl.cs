/*
 * Stores a list of column-name pairs, each linking a PririRaColumnName to a MeeshoColumnName, in a
 * per-company SQLite file under the user's application data folder. The constructor only works out
 * the file path. Each public method opens its own connection, runs CREATE TABLE IF NOT EXISTS and
 * then does its work, so any of them can be called first on a fresh install. Adding appends rows
 * and never removes old ones, so replacing the whole set means calling
 * DeleteMeeshoB2CFieldMappings and then AddMeeshoB2CFieldMapping. Failures are logged and rethrown
 * to the caller.
 */
using BusinessEntity.ECommerce.Meesho;
using LocalDbDataLayer.Interface.ECommerce.Meesho;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Meesho
{
    public class MeeshoB2CFieldMappingDl : IMeeshoB2CFieldMappingDl
    {
        /// <summary>
        /// Logger named after this class. Each catch block below writes the exception detail here
        /// before rethrowing.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once by the constructor and read by all three methods. It names the only database
        /// file this instance touches.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// The path is built from ApplicationData, then the folders PririRaApp, LocalDb, Tally and
        /// the company id, then MeeshoFieldMappingB2C.db. When isSalesReturn is true the file is
        /// MeeshoSalesReturnFieldMappingB2C.db instead, so sales and sales-return mappings for one
        /// company are kept in separate files with the same schema.
        /// </summary>
        public MeeshoB2CFieldMappingDl(Guid companyId, bool isSalesReturn = false)
        {
            string appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally"));
            }

            string localDbDirectoryPath = Path.Combine(appDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbDirectoryPath))
            {
                Directory.CreateDirectory(localDbDirectoryPath);
            }

            string localDbPath = Path.Combine(localDbDirectoryPath, isSalesReturn ? "MeeshoSalesReturnFieldMappingB2C.db" : "MeeshoFieldMappingB2C.db");
            // FailIfMissing=false lets Open create the database file when it does not exist yet.
            // Pooling=false means a disposed connection is really closed, so no pooled handle
            // keeps the file open between calls.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbPath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        public void AddMeeshoB2CFieldMapping(List<MeeshoFieldMapping> meeshoFieldMappings, string userName)
        {
            try
            {

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        // The table is created here on demand, as in the other two methods, so the
                        // first insert on a brand-new file does not fail on a missing table. The
                        // table has no key, so the same pair can be stored more than once.
                        localDbCmd.CommandText = "CREATE TABLE IF NOT EXISTS MeeshoB2CFieldMapping(PririRaColumnName TEXT, MeeshoColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCmd.ExecuteNonQuery();

                        // A null list skips the inserts but still leaves the table created. An
                        // empty list has the same effect.
                        if (meeshoFieldMappings != null)
                        {
                            foreach (var meeshoFieldMapping in meeshoFieldMappings)
                            {
                                // Each pass runs its own INSERT with no enclosing transaction. If
                                // the third of five rows fails, the first two stay saved and the
                                // exception goes up through the catch below.
                                localDbCmd.CommandText = "INSERT INTO MeeshoB2CFieldMapping(PririRaColumnName, MeeshoColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @MeeshoColumnName, @CreatedBy, @CreatedDate)";
                                // The same command object is reused for every row, so clearing
                                // removes the previous row's four parameters before the new ones
                                // are bound.
                                localDbCmd.Parameters.Clear();

                                SQLiteParameter pPririRaColumnName = localDbCmd.CreateParameter();
                                pPririRaColumnName.ParameterName = "@PririRaColumnName";
                                pPririRaColumnName.Value = meeshoFieldMapping.PririRaColumnName;
                                localDbCmd.Parameters.Add(pPririRaColumnName);

                                SQLiteParameter pMeeshoColumnName = localDbCmd.CreateParameter();
                                pMeeshoColumnName.ParameterName = "@MeeshoColumnName";
                                pMeeshoColumnName.Value = meeshoFieldMapping.MeeshoColumnName;
                                localDbCmd.Parameters.Add(pMeeshoColumnName);

                                SQLiteParameter pCreatedBy = localDbCmd.CreateParameter();
                                pCreatedBy.ParameterName = "@CreatedBy";
                                pCreatedBy.Value = userName;
                                localDbCmd.Parameters.Add(pCreatedBy);

                                SQLiteParameter pCreatedDate = localDbCmd.CreateParameter();
                                pCreatedDate.ParameterName = "@CreatedDate";
                                // The time is taken once per row, so rows saved in one call can
                                // carry slightly different times.
                                pCreatedDate.Value = DateTime.Now;
                                localDbCmd.Parameters.Add(pCreatedDate);


                                localDbCmd.ExecuteNonQuery();
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {

                _logger.Error("Exception while adding Meesho field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the same exception with its original stack trace, after it
                // has been logged.
                throw;
            }
        }

        public void DeleteMeeshoB2CFieldMappings()
        {
            try
            {

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        // Creating the table first turns a delete on a fresh file into a no-op
                        // instead of an error. The DELETE that follows removes every row in this
                        // file, meaning every mapping of this kind for this company.
                        localDbCmd.CommandText = "CREATE TABLE IF NOT EXISTS MeeshoB2CFieldMapping(PririRaColumnName TEXT, MeeshoColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCmd.ExecuteNonQuery();

                        localDbCmd.CommandText = "DELETE FROM MeeshoB2CFieldMapping";
                        localDbCmd.ExecuteNonQuery();
                    }

                }

            }
            catch (Exception ex)
            {

                _logger.Error("Exception while deleting Meesho field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every mapping in storage order, or an empty list when there are none. A NULL in
        /// a text column is read as null.
        /// </summary>
        public List<MeeshoFieldMapping> GetMeeshoB2CFieldMappings()
        {
            try
            {
                List<MeeshoFieldMapping> meeshoFieldMappings = new List<MeeshoFieldMapping>();

                using (var localDbConnection = new SQLiteConnection(localDbConnectionString))
                {
                    localDbConnection.Open();

                    using (var localDbCmd = localDbConnection.CreateCommand())
                    {
                        // Makes sure the SELECT below finds a table, so a read on an empty install
                        // returns an empty list.
                        localDbCmd.CommandText = "CREATE TABLE IF NOT EXISTS MeeshoB2CFieldMapping(PririRaColumnName TEXT, MeeshoColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        localDbCmd.ExecuteNonQuery();

                        localDbCmd.CommandText = "SELECT PririRaColumnName, MeeshoColumnName, CreatedBy, CreatedDate FROM MeeshoB2CFieldMapping";
                        using (var localDbReader = localDbCmd.ExecuteReader())
                        {
                            if (localDbReader.HasRows)
                            {
                                while (localDbReader.Read())
                                {
                                    MeeshoFieldMapping meeshoFieldMapping = new MeeshoFieldMapping();
                                    {
                                        meeshoFieldMapping.PririRaColumnName = localDbReader.IsDBNull(0) ? null : localDbReader.GetString(0);
                                        meeshoFieldMapping.MeeshoColumnName = localDbReader.IsDBNull(1) ? null : localDbReader.GetString(1);
                                        meeshoFieldMapping.CreatedBy = localDbReader.IsDBNull(2) ? null : localDbReader.GetString(2);
                                        DateTime createdDate;
                                        // CreatedDate is read back as text and parsed. If TryParse
                                        // fails, createdDate is left at DateTime.MinValue and that
                                        // value is stored in the mapping without any error.
                                        DateTime.TryParse(localDbReader.GetString(3), out createdDate);
                                        meeshoFieldMapping.CreatedDate = createdDate;
                                    }
                                    meeshoFieldMappings.Add(meeshoFieldMapping);
                                }
                            }
                        }
                    }
                }

                return meeshoFieldMappings;
            }
            catch (Exception ex)
            {

                _logger.Error("Exception while getting Meesho field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
