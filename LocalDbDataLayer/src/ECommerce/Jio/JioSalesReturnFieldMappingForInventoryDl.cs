/*
 * Keeps a second, separate per-company list of column-name mappings in its own SQLite file and
 * table, using the same mapping entity as the other store. The constructor resolves and creates
 * the company folder and builds the connection string. The add, delete and get methods each open a
 * fresh connection, create the table if needed, and then insert, clear or read rows. Since the
 * table is created on every call, no set-up call is required, and a new file reads as an empty
 * list. Rows accumulate across add calls until the delete method clears them.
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
    public class JioSalesReturnFieldMappingForInventoryDl : IJioSalesReturnFieldMappingForInventoryDl
    {
        /// <summary>
        /// Logger named after this type; the catch blocks log the exception detail here and then
        /// rethrow it.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled only in the constructor; each method builds and disposes its own connection from
        /// this string.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// The database file sits beside the other mapping file in the same company folder but has
        /// a different name, so the two stores never share a table or file.
        /// </summary>
        public JioSalesReturnFieldMappingForInventoryDl(Guid companyId)
        {
            string pririRaFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The shared folder is checked and created first, then the company subfolder below it.
            if (!Directory.Exists(Path.Combine(pririRaFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(pririRaFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            // companyId.ToString() gives the hyphenated GUID form, which makes the folder name
            // stable for a given company.
            string localDbFilePath = Path.Combine(new string[] { pririRaFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString() });
            if (!Directory.Exists(localDbFilePath))
            {
                Directory.CreateDirectory(localDbFilePath);
            }

            string localDbFileName = Path.Combine(localDbFilePath, "JioSalesReturnFieldMappingForInventory.db");
            // The quoted Data Source keeps a path containing spaces intact; with
            // FailIfMissing=false the first Open creates an empty file, and Pooling=false means
            // each dispose really closes it.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbFileName + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Inserts one row for each mapping in the list, with userName and the current local time;
        /// existing rows are not checked, so duplicates build up unless the delete method runs
        /// first. A null list leaves only the table created. Each insert commits on its own, so a
        /// failure part-way leaves the earlier rows stored.
        /// </summary>
        public void AddJioSalesReturnFieldMappingForInventory(List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Ensures the table exists even when this is the first call made on a new
                        // file.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        if (JioSalesReturnFieldMappings != null)
                        {
                            foreach (JioSalesReturnFieldMapping JioSalesReturnFieldMapping in JioSalesReturnFieldMappings)
                            {
                                // The same command object is reused for every row, and the
                                // parameters of earlier rows are cleared on each pass.
                                cmd.CommandText = "INSERT INTO JioSalesReturnFieldMappingForInventory(PririRaColumnName, JioColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JioColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter param = cmd.CreateParameter();
                                param.ParameterName = "@PririRaColumnName";
                                param.Value = JioSalesReturnFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@JioColumnName";
                                param.Value = JioSalesReturnFieldMapping.JioColumnName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                // The same userName goes on every row of this call, and a null
                                // name is stored as NULL.
                                param.Value = userName;
                                cmd.Parameters.Add(param);

                                param = cmd.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                // The time is taken per row at insert and is read back later by
                                // parsing its stored text form.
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
                _logger.Error("Exception while adding Jio field mapping  with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows with the original stack trace after logging, so callers still receive
                // the failure.
                throw;
            }
        }

        /// <summary>
        /// Clears all rows while keeping the table; on a fresh file it creates the table first, so
        /// the delete still succeeds.
        /// </summary>
        public void DeleteJioSalesReturnFieldMappingsForInventory()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // No WHERE clause, so every mapping in this file is removed.
                        cmd.CommandText = "DELETE FROM JioSalesReturnFieldMappingForInventory";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads all rows into a new list in whatever order SQLite returns them; an empty table
        /// gives an empty list, never null.
        /// </summary>
        public List<JioSalesReturnFieldMapping> GetJioSalesReturnFieldMappingsForInventory()
        {
            try
            {
                List<JioSalesReturnFieldMapping> jioSalesReturnFieldMappings = new List<JioSalesReturnFieldMapping>();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JioSalesReturnFieldMappingForInventory(PririRaColumnName TEXT, JioColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT PririRaColumnName, JioColumnName, CreatedBy, CreatedDate FROM JioSalesReturnFieldMappingForInventory";

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            // Only guards the loop; when there are no rows the method returns the
                            // empty list built above.
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    JioSalesReturnFieldMapping jioSalesReturnFieldMapping = new JioSalesReturnFieldMapping();
                                    // The insert can store NULL if a mapping property or the user name
                                    // was null; such a column is read as null.
                                    jioSalesReturnFieldMapping.PririRaColumnName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    jioSalesReturnFieldMapping.JioColumnName = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                                    jioSalesReturnFieldMapping.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);

                                    DateTime createdDate;
                                    // An unparsable value leaves createdDate as DateTime.MinValue,
                                    // because TryParse's false result is not checked, so such a
                                    // row is still returned.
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
                _logger.Error("Exception while getting Jio field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows the same exception after it is logged, keeping its stack trace.
                throw;
            }
        }
    }
}
