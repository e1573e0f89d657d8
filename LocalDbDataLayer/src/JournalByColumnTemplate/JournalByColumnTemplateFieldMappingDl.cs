/*
 * Manages the column-mapping rows of one named journal column template, stored in a SQLite file of
 * its own inside the roaming application-data folder. The path combines the company id, a fixed
 * category folder and the template name. The two-argument constructor checks that name, creates
 * each missing folder and prepares the connection string used by the add and get methods. Both of
 * those create the table if needed before acting, so no call order is required on a new file.
 * Deleting removes the template folder outright, and GetTemplateNames lists the folders back, so a
 * template counts as existing once an instance with its name has been constructed.
 */
using BusinessEntity.JournalByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using LocalDbDataLayer.Interface.JournalByColumnTemplate;
using Utility;

namespace LocalDbDataLayer.JournalByColumnTemplate
{
    public class JournalByColumnTemplateFieldMappingDl : IJournalByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Company identity; forms one folder level of each path here.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Null after the one-argument constructor; otherwise the checked name used as the
        /// template's folder.
        /// </summary>
        public string TemplateName { get; }
        /// <summary>
        /// log4net logger named after this class, written to by every catch block before
        /// rethrowing.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Only the two-argument constructor sets this; until then it is empty and the database
        /// methods have nothing to open.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Records just the company id, which is all that GetTemplateNames reads.
        /// </summary>
        public JournalByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public JournalByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Refuses a null, empty or whitespace name up front, since it becomes part of a
            // directory path.
            if(string.IsNullOrWhiteSpace(templateName))
            {
                string excMsg = "TemplateName is null, empty or whitespace.";
                _logger.Error(excMsg);
                throw new Exception(excMsg);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Missing folders are created level by level, so a first use builds the full chain and
            // a repeat use finds everything in place.
            string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            string templateFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }
            string journalByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "JournalByColumn");
            if (!Directory.Exists(journalByColumnFolderPath))
            {
                Directory.CreateDirectory(journalByColumnFolderPath);
            }
            // The template's own folder; one database file per template name lives here.
            string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "JournalByColumn", templateName);
            if (!Directory.Exists(templateNameFolderPath))
            {
                Directory.CreateDirectory(templateNameFolderPath);
            }

            string localDbFilePath = Path.Combine(templateNameFolderPath, "JournalByColumnTemplateFieldMapping.db");
            // The quotes let a path with spaces or semicolons stay one Data Source value;
            // FailIfMissing=false creates the file on open, Pooling=false lets each closed
            // connection release it, and BinaryGUID=False stores GUIDs as text.
            localDbConnectionString = string.Format(@"Data Source={0}; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", @"""" + localDbFilePath + @"""");
        }

        /// <summary>
        /// Inserts each listed mapping as a new row, all carrying the given user name and each its
        /// own local insert time.
        /// </summary>
        public void AddJournalByColumnTemplateFieldMapping(List<JournalByColumnTemplateFieldMapping> journalByColumnTemplateFieldMappings, string userName)
        {
            try
            {                              
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Needed because opening may have created an empty database file just now.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JournalByColumnTemplateFieldMapping(PririRaColumnName TEXT, JournalByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null or empty list performs only the table creation.
                        if (journalByColumnTemplateFieldMappings != null)
                        {
                            foreach (var journalByColumnTemplateFieldMapping in journalByColumnTemplateFieldMappings)
                            {
                                // The command is reused per row; without any key, the same mapping
                                // added twice becomes two rows.
                                cmd.CommandText = @"INSERT INTO JournalByColumnTemplateFieldMapping(PririRaColumnName, JournalByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JournalByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // Removes the previous row's parameters so the reused command
                                // carries only this row's four.
                                cmd.Parameters.Clear();

                                var parameterPririRaColumnName = cmd.CreateParameter();
                                parameterPririRaColumnName.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnName.Value = journalByColumnTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(parameterPririRaColumnName);

                                var parameterJournalByColumnTemplateColumnName = cmd.CreateParameter();
                                parameterJournalByColumnTemplateColumnName.ParameterName = "@JournalByColumnTemplateColumnName";
                                parameterJournalByColumnTemplateColumnName.Value = journalByColumnTemplateFieldMapping.JournalByColumnTemplateColumnName;
                                cmd.Parameters.Add(parameterJournalByColumnTemplateColumnName);

                                var parameterCreatedBy = cmd.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                cmd.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = cmd.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Read inside the loop, so each row's time is taken at its own
                                // insert.
                                parameterCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(parameterCreatedDate);

                                // There is no transaction around the loop, so when one insert
                                // fails the earlier rows remain and the exception reaches the
                                // catch.
                                cmd.ExecuteNonQuery();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding JournalByColumn Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows after logging, keeping the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Removes the template folder with its database file; an instance built with a template
        /// name is required, and a folder that is already gone is ignored.
        /// </summary>
        public void DeleteJournalByColumnTemplateFieldMappings()
        {
            try
            {
                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Built the same way as in the two-argument constructor, so it names the folder
                // that constructor created.
                string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "JournalByColumn", TemplateName);
                if (Directory.Exists(templateNameFolderPath))
                {
                    // Recursive because the database file sits inside; GetTemplateNames stops
                    // listing the template afterwards.
                    Directory.Delete(templateNameFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting JournalByColumn template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads all mappings stored for this template, in the order SQLite returns them without
        /// ORDER BY, or an empty list when none exist.
        /// </summary>
        public List<JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings()
        {
            try
            {
                List<JournalByColumnTemplateFieldMapping> journalByColumnTemplateFieldMappings = new List<JournalByColumnTemplateFieldMapping>();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // With the table ensured first, a brand-new file reads as zero rows
                        // instead of raising an error.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS JournalByColumnTemplateFieldMapping(PririRaColumnName TEXT, JournalByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // The selected columns match the ordinals 0 to 3 read below.
                        cmd.CommandText = @"SELECT PririRaColumnName, JournalByColumnTemplateColumnName, CreatedBy, CreatedDate FROM JournalByColumnTemplateFieldMapping";
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    JournalByColumnTemplateFieldMapping journalByColumnTemplateFieldMapping = new JournalByColumnTemplateFieldMapping();
                                    // A NULL column, for example a mapping saved with a null column
                                    // name or user name, is read as null.
                                    journalByColumnTemplateFieldMapping.PririRaColumnName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    journalByColumnTemplateFieldMapping.JournalByColumnTemplateColumnName = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    journalByColumnTemplateFieldMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);
                                    DateTime createdDate;
                                    // When parsing fails, createdDate stays DateTime.MinValue and
                                    // the mapping is still added.
                                    DateTime.TryParse(dr.GetString(3), out createdDate);
                                    journalByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    journalByColumnTemplateFieldMappings.Add(journalByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return journalByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting JournalByColumn Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gets template names from folder names only, without opening a database, so a
        /// company-id-only instance can use it.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNamesList = new List<string>();

                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string journalByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "JournalByColumn");
                string[] fileEntries = { };
                if (Directory.Exists(journalByColumnFolderPath))
                {
                    // One direct subfolder per template; no sorting is applied.
                    fileEntries = Directory.GetDirectories(journalByColumnFolderPath);
                    foreach (string item in fileEntries)
                    {
                        DirectoryInfo directory = new DirectoryInfo(item);
                        templateNamesList.Add(directory.Name);
                    }
                    return templateNamesList;
                }
                else
                {
                    // No category folder means no templates have been created, so the list is
                    // empty.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
