/*
 * Saves and loads one company's list of column-name pairs in a SQLite file under the user's
 * roaming application-data folder. The constructor only builds the folder and the connection
 * string. Each public method opens its own short-lived connection, creates the single table if it
 * is absent, and then inserts, deletes or selects. No connection or transaction is kept between
 * calls. Add only appends, so calling it twice with the same list stores each pair twice. Every
 * failure is logged and rethrown to the caller.
 */
using BusinessEntity.ECommerce.Marg;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    public class MargGSTR1CreditNotesFieldMappingDl : IMargGSTR1CreditNotesFieldMappingDl
    {
        /// <summary>
        /// The logger is keyed to this class's type, so its entries carry this class name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// The company id's default string form becomes the folder name, so each company gets its
        /// own database file; for example, a new Guid gives a 36-character hyphenated folder under
        /// LocalDb\Tally.
        /// </summary>
        public MargGSTR1CreditNotesFieldMappingDl(Guid companyId)
        {
            string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            string appCacheFile = Path.Combine(companyFolderPath, "MargFieldMappingGSTR1CreditNotes.db");
            // The path is wrapped in quotes so folder names with spaces still parse. Pooling=false
            // means disposing a connection really closes the file. FailIfMissing=false lets the
            // first Open create an empty database file. BinaryGUID=False stores any GUID as text.
            this.localDbConnectionString = string.Format("Data Source=\"" + appCacheFile + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        public void AddMargGSTR1CreditNotesFieldMapping(List<MargFieldMapping> margFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Each method repeats this statement, so any of them works on a brand-new
                        // file no matter which one is called first.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null list still leaves the table created, inserts nothing and raises
                        // no error; an empty list behaves the same.
                        if (margFieldMappings != null)
                        {
                            foreach (var margFieldMapping in margFieldMappings)
                            {
                                // One command object is reused for every row. Clearing its
                                // parameters is needed because otherwise each row would add a
                                // second set of the same names on top of the previous row's set.
                                cmd.CommandText = "INSERT INTO MargGSTR1CreditNotesFieldMapping(PririRaColumnName, MargColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @MargColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                var pririRaColumnName = cmd.CreateParameter();
                                pririRaColumnName.ParameterName = "@PririRaColumnName";
                                pririRaColumnName.Value = margFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(pririRaColumnName);

                                var margColumnName = cmd.CreateParameter();
                                margColumnName.ParameterName = "@MargColumnName";
                                margColumnName.Value = margFieldMapping.MargColumnName;
                                cmd.Parameters.Add(margColumnName);

                                var createdBy = cmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                // Every row in one call gets the same userName. The CreatedDate is
                                // read from DateTime.Now again for each row, in local time rather
                                // than UTC.
                                createdBy.Value = userName;
                                cmd.Parameters.Add(createdBy);

                                var createDate = cmd.CreateParameter();
                                createDate.ParameterName = "@CreatedDate";
                                createDate.Value = DateTime.Now;
                                cmd.Parameters.Add(createDate);

                                // Each insert runs outside a transaction and commits on its own,
                                // so if a later row fails, the rows before it stay stored and the
                                // exception still propagates.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while adding Marg field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        public void DeleteMargGSTR1CreditNotesFieldMappings()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // Removes every row but keeps the table, so a later Get returns an empty
                        // list.
                        cmd.CommandText = "DELETE FROM MargGSTR1CreditNotesFieldMapping";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while deleting Marg field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappings()
        {
            try
            {
                var margFieldMappings = new List<MargFieldMapping>();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMapping(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT PririRaColumnName, MargColumnName, CreatedBy, CreatedDate FROM MargGSTR1CreditNotesFieldMapping";
                        using (var reader = cmd.ExecuteReader())
                        {
                            // With an empty table the loop is skipped and the method returns an
                            // empty list rather than null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var margFieldMapping = new MargFieldMapping();
                                    // A NULL in any of the three text columns is read as null.
                                    margFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    margFieldMapping.MargColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    margFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);

                                    DateTime createdDate;
                                    // CreatedDate is read back as text and parsed with the current
                                    // culture; if parsing fails, createdDate keeps its default
                                    // value, 0001-01-01 00:00:00, and no error is raised.
                                    DateTime.TryParse(reader.GetString(3), out createdDate);
                                    margFieldMapping.CreatedDate = createdDate;

                                    margFieldMappings.Add(margFieldMapping);
                                }
                            }
                        }
                    }
                }
                return margFieldMappings;
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while getting Marg field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
