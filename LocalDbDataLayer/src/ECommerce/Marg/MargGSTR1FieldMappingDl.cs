/*
 * Keeps a per-company list of column-name pairs (a PririRa column name and a Marg column name) in
 * a local SQLite file, and lets callers append, clear and read them. The constructor fixes the
 * file path from the company id. Each method then opens its own connection, creates the table if
 * it is missing, runs its statements and disposes the connection. Only the connection string is
 * shared, so the methods can be called in any order, but appending never replaces earlier rows.
 * Every failure is logged and rethrown to the caller.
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
    public class MargGSTR1FieldMappingDl: IMargGSTR1FieldMappingDl
    {
        readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once by the constructor and read by every method; it is the only state the instance
        /// holds.
        /// </summary>
        string localDbConnectionString = string.Empty;
        #region Constructor
        /// <summary>
        /// Makes sure the per-company folder under the user's application-data folder exists,
        /// because SQLite can create a missing database file but not missing folders. For example,
        /// a company id gives a folder named with that Guid's default hyphenated text under the
        /// LocalDb path.
        /// </summary>
        public MargGSTR1FieldMappingDl(Guid companyId)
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
            string databaseFilePath = Path.Combine(folderPath, "MargFieldMappingGSTR1.db");
            // FailIfMissing=false lets the first Open create an empty database file. Pooling=false
            // means each disposed connection really closes the file rather than staying open in a
            // pool.
            localDbConnectionString = string.Format("Data Source=\"" + databaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");

        }
        #endregion
        /// <summary>
        /// Appends one row per mapping, all stamped with the same user name. A null list still
        /// creates the table but inserts nothing.
        /// </summary>
        public void AddMargGSTR1FieldMapping(List<MargFieldMapping> margFieldMappings, string userName)
        {

            try
            {
                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        // Repeated in every method so that whichever method runs first on a new
                        // file finds the table in place.
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        if (margFieldMappings != null)
                        {
                            foreach (var margFieldMapping in margFieldMappings)
                            {
                                oCmd.CommandText = @"INSERT INTO MargGSTR1FieldMapping(PririRaColumnName, MargColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @MargColumnName, @CreatedBy, @CreatedDate)";
                                // The one command object is reused for each row, so the previous
                                // row's parameters are cleared before the new four are added.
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
                                // This is local time, read separately for each row, so rows from
                                // one call can differ slightly.
                                sqlParam.Value = DateTime.Now;
                                oCmd.Parameters.Add(sqlParam);

                                // There is no transaction, so each insert stands alone: if one
                                // fails, rows already inserted stay in the table. Duplicate pairs
                                // are not checked for and simply pile up.
                                oCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Marg field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; rethrows the same exception with its stack intact after logging.
                throw;
            }
        }

        /// <summary>
        /// Empties the table but keeps it, so a later add or get still works on the same file.
        /// </summary>
        public void DeleteMargGSTR1FieldMappings()
        {
            try
            {
                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        oCmd.CommandText = @"DELETE FROM MargGSTR1FieldMapping";

                        oCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Marg field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every row in table order (there is no ORDER BY) into a new list. A missing or
        /// empty table yields an empty list, not null.
        /// </summary>
        public List<MargFieldMapping> GetMargGSTR1FieldMappings()
        {
            try
            {
                List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();

                using (SQLiteConnection oCon = new SQLiteConnection(localDbConnectionString))
                {
                    oCon.Open();
                    using (SQLiteCommand oCmd = oCon.CreateCommand())
                    {
                        oCmd.CommandText = @"CREATE TABLE IF NOT EXISTS MargGSTR1FieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        oCmd.ExecuteNonQuery();

                        oCmd.CommandText = @"SELECT PririRaColumnName, MargColumnName, CreatedBy, CreatedDate FROM MargGSTR1FieldMapping";

                        using (SQLiteDataReader rdr = oCmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    MargFieldMapping margFieldMapping = new MargFieldMapping();
                                    margFieldMapping.PririRaColumnName = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                                    margFieldMapping.MargColumnName = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                                    margFieldMapping.CreatedBy = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                                    // If the stored text can't be parsed, TryParse leaves
                                    // createDate at DateTime.MinValue and the row is still
                                    // returned.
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
                _logger.Error("Exception while getting Marg field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
