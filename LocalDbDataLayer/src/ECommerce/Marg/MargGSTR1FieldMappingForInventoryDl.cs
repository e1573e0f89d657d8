/*
 * Applies the same pattern to a second, separate set of column-name pairs. It keeps them in its
 * own SQLite file and table, whose names carry ForInventory, under the same per-company folder, so
 * they never mix with the GSTR1 mappings stored beside them. Construction fixes the path. Each of
 * the add, delete and get methods opens a private connection, ensures the table exists, runs its
 * SQL and closes. Rows are only appended, never updated, so replacing a set means a delete
 * followed by an add. Errors are logged and rethrown.
 */
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    public class MargGSTR1FieldMappingForInventoryDl: IMargGSTR1FieldMappingForInventoryDl
    {
        readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This is the only instance state; it is built once from the company id and reused by
        /// every call.
        /// </summary>
        string localDbConnectionString = string.Empty;
        #region Constructor
        /// <summary>
        /// Creates the parent and company folders when they are absent, so the first Open can
        /// create the database file inside them. Running it again for the same company changes
        /// nothing on disk.
        /// </summary>
        public MargGSTR1FieldMappingForInventoryDl(Guid companyId)
        {
            string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string folderPath = Path.Combine(appDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            string databaseFilePath = Path.Combine(folderPath, "MargFieldMappingGSTR1ForInventory.db");
            // Quoting the path keeps characters such as semicolons in it from being read as
            // separators. FailIfMissing=false creates the file on first use, and Pooling=false
            // releases the file when each connection is disposed.
            localDbConnectionString = string.Format("Data Source=\"" + databaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");

        }
        #endregion
        /// <summary>
        /// Inserts one row per mapping with the given user name and the current local time. An
        /// empty or null list only ensures the table exists.
        /// </summary>
        public void AddMargGSTR1FieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
        {

            try
            {
                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        // Guarantees the table exists on a fresh file before the insert below
                        // refers to it.
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        if (margFieldMappings != null)
                        {
                            foreach (var margFieldMapping in margFieldMappings)
                            {
                                oCmd.CommandText = @"INSERT INTO MargGSTR1FieldMappingForInventory(PririRaColumnName, MargColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @MargColumnName, @CreatedBy, @CreatedDate)";
                                // Without clearing, the reused command would still hold the last
                                // row's four parameters when the next row's are added.
                                oCmd.Parameters.Clear();

                                var sqlParam = oCmd.CreateParameter();

                                sqlParam.ParameterName = "@PririRaColumnName";
                                sqlParam.Value = margFieldMapping.PririRaColumnName;
                                oCmd.Parameters.Add(sqlParam);

                                sqlParam = oCmd.CreateParameter();
                                sqlParam.ParameterName = "@MargColumnName";
                                sqlParam.Value = margFieldMapping.MargColumnName;
                                oCmd.Parameters.Add(sqlParam);

                                sqlParam = oCmd.CreateParameter();
                                sqlParam.ParameterName = "@CreatedBy";
                                sqlParam.Value = userName;
                                oCmd.Parameters.Add(sqlParam);

                                sqlParam = oCmd.CreateParameter();
                                sqlParam.ParameterName = "@CreatedDate";
                                sqlParam.Value = DateTime.Now;
                                oCmd.Parameters.Add(sqlParam);

                                // Each row commits on its own. A failure part-way leaves the
                                // earlier rows of this call in place, and identical pairs from
                                // earlier calls are kept as extra rows.
                                oCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Marg field mapping gstr1 with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing after the log entry lets callers see the original exception, not a
                // wrapped one.
                throw;
            }
        }

        /// <summary>
        /// Removes every row, creating the table first so that a call on a new file doesn't fail on
        /// a missing table.
        /// </summary>
        public void DeleteMargGSTR1FieldMappingsForInventory()
        {
            try
            {
                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        oCmd.CommandText = @"DELETE FROM MargGSTR1FieldMappingForInventory";

                        oCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Marg field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns a fresh list with one entry per stored row, in whatever order SQLite scans them.
        /// Null text columns come back as null properties.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1FieldMappingsForInventory()
        {
            try
            {
                List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();

                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        oCmd.CommandText = @"SELECT PririRaColumnName, MargColumnName, CreatedBy, CreatedDate FROM MargGSTR1FieldMappingForInventory";

                        using (SQLiteDataReader rdr = oCmd.ExecuteReader())
                        {
                            // When the table is empty, the loop is skipped and the empty list is
                            // returned.
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    MargFieldMapping margFieldMapping = new MargFieldMapping();
                                    margFieldMapping.PririRaColumnName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    margFieldMapping.MargColumnName = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                                    margFieldMapping.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                                    // An unparsable date leaves createDate at its default,
                                    // DateTime.MinValue, instead of throwing, so the mapping is
                                    // still added.
                                    DateTime.TryParse(rdr.GetString(3), out DateTime createDate);
                                    margFieldMapping.CreatedDate = createDate;
                                    margFieldMappings.Add(margFieldMapping);
                                }
                            }
                        }
                    }
                }

                return margFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Marg field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
