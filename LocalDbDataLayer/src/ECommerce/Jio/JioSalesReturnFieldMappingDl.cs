/*
 * Stores and reads a per-company list of column-name mappings in a local SQLite file. The
 * constructor finds or creates the company's folder under the user's application-data directory
 * and builds the connection string. Each of the three methods then opens its own short-lived
 * connection, creates the mapping table if it is absent, and runs its statement. Because every
 * method creates the table first, they can be called in any order, and reading a fresh file gives
 * an empty list. Adding only appends rows, so replacing the stored set means deleting before
 * adding.
 */
using BusinessEntity.ECommerce.Jio;
using LocalDbDataLayer.Interface.ECommerce.Jio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Jio
{
    public class JioSalesReturnFieldMappingDl : IJioSalesReturnFieldMappingDl
    {
        /// <summary>
        /// One logger per concrete type; each method's catch block writes the failure here before
        /// rethrowing it.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor; every method opens a new connection from it, so no
        /// connection stays open between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// companyId picks the folder, so each company gets its own database file; only folders are
        /// created here, and SQLite creates the file itself on the first Open because
        /// FailIfMissing=false.
        /// </summary>
        public JioSalesReturnFieldMappingDl(Guid companyId)
        {
            string pririRaFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(pririRaFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(pririRaFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // The company folder is named by the GUID's default string form, 32 hex digits with
            // four hyphens, so the same companyId always reaches the same file.
            string localDbFilePath = Path.Combine(new string[] { pririRaFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString() });
            if (!Directory.Exists(localDbFilePath))
            {
                Directory.CreateDirectory(localDbFilePath);
            }

            string localDbFileName = Path.Combine(localDbFilePath, "JioSalesReturnFieldMapping.db");
            // The file path is wrapped in double quotes so spaces in it stay part of one value;
            // Pooling=false makes disposing a connection close the file, and BinaryGUID=False
            // makes the provider store any GUID as text.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbFileName + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, each stamped with userName and the local time of its own
        /// insert; calling it twice with the same list stores every mapping twice. A null list only
        /// ensures the table exists. The inserts run without a transaction, so if one fails, the
        /// rows before it stay written and the exception is rethrown.
        /// </summary>
        public void AddJioSalesReturnFieldMapping(List<JioSalesReturnFieldMapping> jioFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Creating the table here lets an insert be the first call made on a new
                        // file.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        if (jioFieldMappings != null)
                        {
                            foreach (JioSalesReturnFieldMapping tallyFieldMapping in jioFieldMappings)
                            {
                                // One command is reused for all rows, and its parameter collection
                                // is cleared on each pass.
                                cmd.CommandText = "INSERT INTO JioSalesReturnFieldMapping(PririRaColumnName, JioColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JioColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter param = cmd.CreateParameter();
                                param.ParameterName = "@PririRaColumnName";
                                param.Value = tallyFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@JioColumnName";
                                param.Value = tallyFieldMapping.JioColumnName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                param.Value = userName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                // DateTime.Now is read for each row, so rows from one call can
                                // carry slightly different times; GetJioSalesReturnFieldMappings
                                // later parses this value back from text.
                                param.Value = DateTime.Now;
                                cmd.Parameters.Add(param);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure after it is logged.
                throw;
            }
        }

        /// <summary>
        /// Removes every stored mapping but keeps the table; on a new file it first creates the
        /// empty table, so it does not fail for a missing table.
        /// </summary>
        public void DeleteJioSalesReturnFieldMappings()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // With no WHERE clause, every row is deleted.
                        cmd.CommandText = "DELETE FROM JioSalesReturnFieldMapping";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row in the order SQLite yields them, as there is no ORDER BY; with
        /// an empty table the result is an empty list, not null.
        /// </summary>
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappings()
        {
            try
            {
                List<JioSalesReturnFieldMapping> jioSalesReturnFieldMappings = new List<JioSalesReturnFieldMapping>();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMapping(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT PririRaColumnName, JioColumnName, CreatedBy, CreatedDate FROM JioSalesReturnFieldMapping";

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            // HasRows only guards the loop; with no rows, Read is never called and
                            // the list stays empty.
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    JioSalesReturnFieldMapping jioSalesReturnFieldMapping = new JioSalesReturnFieldMapping();
                                    // A NULL in a text column is read as null.
                                    jioSalesReturnFieldMapping.PririRaColumnName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    jioSalesReturnFieldMapping.JioColumnName = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                                    jioSalesReturnFieldMapping.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);

                                    DateTime createdDate;
                                    // If the stored text does not parse, TryParse sets createdDate
                                    // to DateTime.MinValue and its false result is ignored, so a
                                    // bad date yields MinValue instead of an exception.
                                    DateTime.TryParse(rdr.GetString(3), out createdDate);
                                    jioSalesReturnFieldMapping.CreatedDate = createdDate;

                                    jioSalesReturnFieldMappings.Add(jioSalesReturnFieldMapping);
                                }
                            }
                        }
                    }
                }

                return jioSalesReturnFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio field mapping. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
